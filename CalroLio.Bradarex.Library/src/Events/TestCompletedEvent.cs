using System;

namespace CalroLio.Bradarex.Library.Events
{
    public class TestCompletedEvent : SyncEvent<TestCompletedEvent, TestCompletedEventArgs>
    {
    }

    /// <summary>
    /// A test is known by its level and date together.
    /// </summary>
    public class TestCompletedEventArgs : EventArgs
    {
        public int Level { get; }
        public DateTime Date { get; }

        public TestCompletedEventArgs(Models.Test test)
        {
            Level = test.Level;
            Date = test.Date;
        }
    }
}
