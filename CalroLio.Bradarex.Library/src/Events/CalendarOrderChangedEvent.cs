/*
 * Event fired after the calendar order changes; its arguments carry no data.
 */
using System;

namespace CalroLio.Bradarex.Library.Events
{
    public class CalendarOrderChangedEvent : AsyncEvent<CalendarOrderChangedEvent, CalendarOrderChangedEventArgs>
    {
    }

    public class CalendarOrderChangedEventArgs : EventArgs
    {
    }
}
