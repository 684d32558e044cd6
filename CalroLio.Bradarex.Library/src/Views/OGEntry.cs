/*
 * Extends Entry with one bindable boolean flag, settable from XAML, styles or bindings.
 */
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    public class OGEntry : Entry
    {
        /// <summary>
        /// Defaults to false; OneWay mode means bound values flow only from source to this entry.
        /// </summary>
        public static readonly BindableProperty AndroidNoUnderlineProperty =
            BindableProperty.Create(nameof(AndroidNoUnderline), typeof(bool), typeof(OGEntry), false, BindingMode.OneWay);

        public bool AndroidNoUnderline
        {
            get
            {
                return (bool)GetValue(AndroidNoUnderlineProperty);
            }
            set
            {
                SetValue(AndroidNoUnderlineProperty, value);
            }
        }
    }
}
