/*
 * Carries the new carousel position; unlike the other events here it derives from SyncEvent.
 */
using System;

namespace CalroLio.Bradarex.Library.Events
{
    public class CarouselViewPositionChangedEvent : SyncEvent<CarouselViewPositionChangedEvent, CarouselViewPositionChangedEventArgs>
    {
    }

    public class CarouselViewPositionChangedEventArgs : EventArgs
    {
        public int Position { get; set; }
    }
}
