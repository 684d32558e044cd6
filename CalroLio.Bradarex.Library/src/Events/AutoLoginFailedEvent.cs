/*
 * Event raised when automatic login fails; its arguments carry no data.
 */
using System;

namespace CalroLio.Bradarex.Library.Events
{
    public class AutoLoginFailedEvent : AsyncEvent<AutoLoginFailedEvent, AutoLoginFailedEventArgs>
    {
    }

    public class AutoLoginFailedEventArgs : EventArgs
    {
    }
}
