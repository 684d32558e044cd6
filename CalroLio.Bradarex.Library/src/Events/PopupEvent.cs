using System;

namespace CalroLio.Bradarex.Library.Events
{
    /// <summary>
    /// Asks the shown page for an alert; the answer is true when the user accepted.
    /// </summary>
    public class PopupEvent : AsyncEvent<PopupEvent, PopupEventArgs, bool>
    {
    }

    public class PopupEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Accept { get; set; }
        public string Cancel { get; set; }
    }
}
