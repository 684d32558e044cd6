/*
 * Base for notification requests, which can add the device's Firebase token to their fields.
 */
using CalroLio.Bradarex.Library.Net.Responses;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal abstract class NotificationRequest : RequestWithUserID
	{
		protected NotificationRequest(string action) : base(action)
		{
		}

		public async Task AppendFirebaseToken()
		{
			// Must finish before the content is built, and Request.DeviceInfo must be set by then.
			this.Add(BradarexXml.NotificationToken, await DeviceInfo.GetFirebaseToken());
		}
	}
}
