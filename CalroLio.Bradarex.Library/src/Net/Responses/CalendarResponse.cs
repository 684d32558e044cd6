/*
 * Builds a Calendar from a reply whose root carries the level and whose testdate children each
 * give a date and a done flag. Every test takes the root's level, and the weekday computation runs
 * only after every test has been added to calendar.Tests.
 */
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models;
using System;
using System.Xml.Linq;

namespace CalroLio.Bradarex.Library.Net.Responses
{
	internal class CalendarResponse : Response<Calendar>
	{
		protected override Calendar Parse(XElement xml)
		{
			var calendar = new Calendar();

			calendar.Level = xml.GetAttributeValue<int>(BradarexXml.Level);

			foreach (var el in xml.Elements(BradarexXml.TestDate))
			{
				var test = new Test();
				test.Date = el.GetAttributeValue<DateTime>(BradarexXml.Date);
				test.IsDone = el.GetAttributeValue(BradarexXml.Done, StringExtensions.ToBradarexBool);
				test.Level = calendar.Level;
				calendar.Tests.Add(test);
			}

			calendar.ComputeWeekdaysWithTest();

			return calendar;
		}
	}
}
