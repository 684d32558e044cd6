using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Responses;

namespace CalroLio.Bradarex.Library.Net.Requests
{
	/// <summary>
	/// A request about one test, which the website knows by its level and date.
	/// </summary>
	internal abstract class TestRequest : RequestWithUserID
	{
		protected TestRequest(string action, Test test) : base(action)
		{
			this.Add(BradarexXml.Level, test.Level.ToString());
			this.Add(BradarexXml.Date, test.Date.ToString(Server.DATE_FORMAT));
		}
	}
}
