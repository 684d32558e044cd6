/*
 * Registers every constructed theme object in a shared static list and records a resource key per
 * bindable property; Init then assigns each property the value stored under its key in a given
 * ResourceDictionary.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CalroLio.Bradarex.Library.Themes
{
    public abstract class Base : BindableObject, IDynamicResourceHandler
    {
        private static List<Base> items = new List<Base>();
        Dictionary<BindableProperty, string> mappings = new Dictionary<BindableProperty, string>();

        public Base()
        {
            items.Add(this);
        }

        public void SetDynamicResource(BindableProperty property, string key)
        {
            mappings[property] = key;
        }
        internal static void Init(ResourceDictionary resources)
        {
            foreach (Base value in items)
            {
                value.init(resources);
            }
        }
        void init(ResourceDictionary resources)
        {
            foreach (BindableProperty property in mappings.Keys)
            {
                var key = mappings[property];
                // A key missing from the dictionary yields a default pair, so the property is set
                // to null.
                SetValue(property, resources.FirstOrDefault(x => x.Key == key).Value);
            }
        }
        
    }
}
