using System;

namespace CalroLio.Bradarex.Library.Events
{
    /// <summary>
    /// Asks the shown page for an action sheet; the answer is the text of the tapped button.
    /// </summary>
    public class ActionSheetEvent : AsyncEvent<ActionSheetEvent, ActionSheetEventArgs, string>
    {
    }

    public class ActionSheetEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Cancel { get; set; }
        public string Destruction { get; set; }
        public string[] Buttons { get; set; }
    }
}
