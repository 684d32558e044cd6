/*
 * Holds the menu's items in one list; Add appends them in the order given, keeping duplicates.
 */
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Models
{
    public class Menu : Model
    {
        public List<MenuItem> MenuItems { get; } = new List<MenuItem>();

        public void Add(params MenuItem[] menuItems)
        {
            MenuItems.AddRange(menuItems);
        }
    }
}
