/*
 * Calendar request for one level, sent as decimal text in the level field.
 */
using CalroLio.Bradarex.Library.Net.Responses;

namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class CalendarRequest : RequestWithUserID
	{
		public CalendarRequest(int level) : base("calendar")
		{
			this.Add(BradarexXml.Level, level.ToString());
		}
	}
}
