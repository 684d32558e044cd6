/*
 * Builds one tutorial screen from a fixed GUID: the constructor keeps the ID and looks up its
 * localized text through getContent, which compares the ID against the six static IDs in turn.
 * AllIDs lists those same six IDs in declaration order. An unrecognized GUID still yields an
 * object, just with null Content.
 */
using CalroLio.Bradarex.Library.Resources;
using System;
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// One tutorial screen. Its ID records whether it has been shown.
    /// </summary>
    public class Tutorial : Model
    {
        public static readonly Guid CalendarID = new Guid("0b6c7f2e-3d41-4a8e-9f15-6c2a1d9e4b01");
        public static readonly Guid CalendarLevelID = new Guid("0b6c7f2e-3d41-4a8e-9f15-6c2a1d9e4b02");
        public static readonly Guid CalendarTestDaysID = new Guid("0b6c7f2e-3d41-4a8e-9f15-6c2a1d9e4b03");
        public static readonly Guid CalendarPullDownToRefreshID = new Guid("0b6c7f2e-3d41-4a8e-9f15-6c2a1d9e4b04");
        public static readonly Guid TestSwipeID = new Guid("0b6c7f2e-3d41-4a8e-9f15-6c2a1d9e4b05");
        public static readonly Guid TestSendID = new Guid("0b6c7f2e-3d41-4a8e-9f15-6c2a1d9e4b06");

        /// <summary>
        /// A new array is built on each read, so callers cannot alter the list other callers get.
        /// </summary>
        public static IEnumerable<Guid> AllIDs => new[]
        {
            CalendarID,
            CalendarLevelID,
            CalendarTestDaysID,
            CalendarPullDownToRefreshID,
            TestSwipeID,
            TestSendID
        };

        public Guid ID { get; }

        public string Content { get; }

        /// <summary>
        /// Embedded resource name of the image, or null for a screen without one.
        /// </summary>
        public string ImagePath { get; }

        public Tutorial(Guid id)
        {
            ID = id;
            Content = getContent(id);
        }

        private static string getContent(Guid id)
        {
            if (id == CalendarID) return Strings.tutorial_calendar;
            if (id == CalendarLevelID) return Strings.tutorial_calendar_level;
            // The test-days screen joins two strings with the platform line break, so it shows as
            // two lines.
            if (id == CalendarTestDaysID) return Strings.tutorial_calendar_testdays_content1 + Environment.NewLine + Strings.tutorial_calendar_testdays_content2;
            if (id == CalendarPullDownToRefreshID) return Strings.tutorial_calendar_pull_down_to_refresh;
            if (id == TestSwipeID) return Strings.tutorial_swipe_questions;
            if (id == TestSendID) return Strings.tutorial_send;
            // Unknown IDs fall through to null rather than throwing.
            return null;
        }
    }
}
