using System;

namespace CalroLio.Bradarex.Library.Extensions
{
    /// <summary>
    /// Weekdays are numbered Monday = 1 to Sunday = 7.
    /// </summary>
    public static class DateTimeExtensions
    {
        public static int GetDayOfWeekNumber(this DateTime date)
        {
            return date.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)date.DayOfWeek;
        }

        public static DayOfWeek GetDayOfWeekFromNumber(int number)
        {
            return (DayOfWeek)(number % 7);
        }

        /// <summary>
        /// The ISO 8601 week number: a week belongs to the year that holds its Thursday.
        /// </summary>
        public static int GetWeekNumber(this DateTime date)
        {
            DateTime thursday = date.Date.AddDays(4 - date.GetDayOfWeekNumber());
            return (thursday.DayOfYear - 1) / 7 + 1;
        }
    }
}
