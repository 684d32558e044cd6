using CalroLio.Bradarex.Library.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// The tests of one level.
    /// </summary>
    public class Calendar : Model
    {
        /// <summary>
        /// Stored by its number in the app settings.
        /// </summary>
        public enum CalendarOrder
        {
            WeeksAscending_DaysAscending = 0,
            WeeksAscending_DaysDescending = 1,
            WeeksDescending_DaysAscending = 2,
            WeeksDescending_DaysDescending = 3
        }

        /// <summary>
        /// The weekday numbers (Monday = 1 ... Sunday = 7) on which the last computed calendar has
        /// tests, in ascending order. The week views give each of them a column.
        /// </summary>
        public static List<int> WeekdaysWithTest { get; private set; } = new List<int>();

        public static int NumberOfWeekdaysWithTest { get; private set; }

        public int Level { get; set; }

        public CalendarOrder Order { get; set; }

        public List<Test> Tests { get; } = new List<Test>();

        public bool HasTests => Tests.Count > 0;

        public bool IsThereATestToday()
        {
            return Tests.Any(x => x.Date.Date == DateTime.Today);
        }

        public void ComputeWeekdaysWithTest()
        {
            WeekdaysWithTest = Tests.Select(x => x.Date.GetDayOfWeekNumber()).Distinct().OrderBy(x => x).ToList();
            NumberOfWeekdaysWithTest = WeekdaysWithTest.Count;
        }
    }
}
