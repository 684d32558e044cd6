/*
 * Turns one notification option on or off: subaction names the option and value is "1" or "0".
 */
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Net.Responses;

namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class NotificationSettingRequest : NotificationRequest
	{
		private const string SUBACTION = "subaction";

		public NotificationSettingRequest(string subaction, bool newValue) : base("notificationSetting")
		{
			this.Add(SUBACTION, subaction);
			this.Add(BradarexXml.Value, newValue.ToBradarexString());
		}
	}
}
