/*
 * Event announcing a changed notification device token; the new token itself is not carried.
 */
using System;

namespace CalroLio.Bradarex.Library.Events
{
    public class NotificationDeviceTokenChangedEvent : AsyncEvent<NotificationDeviceTokenChangedEvent, NotificationDeviceTokenChangedEventArgs>
    {
    }

    public class NotificationDeviceTokenChangedEventArgs : EventArgs
    {
    }
}
