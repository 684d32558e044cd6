/*
 * A titled group of About items; title and items are fixed at construction, items in the order
 * passed.
 */
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Models
{
    public class AboutItemGroup : Model
    {
        public string Title { get; }

        public IEnumerable<AboutItem> Items { get; }

        public AboutItemGroup(string title, params AboutItem[] items)
        {
            Title = title;
            Items = items;
        }
    }
}
