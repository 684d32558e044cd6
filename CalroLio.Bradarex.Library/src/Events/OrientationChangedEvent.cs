/*
 * Event for a display orientation change, carrying both the previous and the current
 * Xamarin.Essentials orientation.
 */
using System;
using Xamarin.Essentials;

namespace CalroLio.Bradarex.Library.Events
{
    public class OrientationChangedEvent : AsyncEvent<OrientationChangedEvent, OrientationChangedEventArgs>
    {
    }

    public class OrientationChangedEventArgs : EventArgs
    {
        public DisplayOrientation PreviousOrientation { get; set; }
        public DisplayOrientation CurrentOrientation { get; set; }
    }
}
