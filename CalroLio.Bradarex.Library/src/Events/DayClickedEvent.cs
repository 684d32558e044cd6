/*
 * Event for a tapped calendar day, carrying that day's test, fixed when the arguments are built.
 */
using System;

namespace CalroLio.Bradarex.Library.Events
{
    public class DayClickedEvent : AsyncEvent<DayClickedEvent, DayClickedEventArgs>
    {
    }

    public class DayClickedEventArgs : EventArgs
    {
        public Models.Test Test { get; }

        public DayClickedEventArgs(Models.Test test)
        {
            Test = test;
        }
    }
}
