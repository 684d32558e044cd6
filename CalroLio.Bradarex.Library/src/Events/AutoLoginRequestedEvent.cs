/*
 * Event asking for an automatic login; its arguments carry no data.
 */
using System;

namespace CalroLio.Bradarex.Library.Events
{
    public class AutoLoginRequestedEvent : AsyncEvent<AutoLoginRequestedEvent, AutoLoginRequestedEventArgs>
    {
    }

    public class AutoLoginRequestedEventArgs : EventArgs
    {
    }
}
