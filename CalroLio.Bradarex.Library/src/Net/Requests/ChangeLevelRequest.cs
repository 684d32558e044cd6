/*
 * Asks the server to move the user to newLevel, sent as decimal text.
 */
using CalroLio.Bradarex.Library.Net.Responses;

namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class ChangeLevelRequest : RequestWithUserID
	{
		public ChangeLevelRequest(int newLevel) : base("changeLevel")
		{
			this.Add(BradarexXml.Level, newLevel.ToString());
		}
	}
}
