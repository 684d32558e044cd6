/*
 * Event carrying the tapped menu item view model, set after the arguments are built.
 */
using System;

namespace CalroLio.Bradarex.Library.Events
{
    public class MenuItemTappedEvent : AsyncEvent<MenuItemTappedEvent, MenuItemTappedEventArgs>
    {
    }

    public class MenuItemTappedEventArgs : EventArgs
    {
        public ViewModels.MenuItem MenuItem { get; set; }
    }
}
