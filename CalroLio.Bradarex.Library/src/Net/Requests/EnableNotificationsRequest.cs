/*
 * Request with action "enableNotifications"; it adds no fields of its own.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class EnableNotificationsRequest : NotificationRequest
	{
		public EnableNotificationsRequest() : base("enableNotifications")
		{
		}
	}
}
