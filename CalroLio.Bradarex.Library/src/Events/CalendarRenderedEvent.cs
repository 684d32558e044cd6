/*
 * Event for a rendered calendar; its arguments carry the calendar, which may be unset.
 */
using System;

namespace CalroLio.Bradarex.Library.Events
{
    public class CalendarRenderedEvent : AsyncEvent<CalendarRenderedEvent, CalendarEventArgs>
    {
    }

    public class CalendarEventArgs : EventArgs
    {
        public Models.Calendar Calendar { get; set; }
    }
}
