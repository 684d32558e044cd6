/*
 * Request with action "logoutForNotifications"; it adds no fields of its own.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class LogoutForNotificationsRequest : NotificationRequest
	{
		public LogoutForNotificationsRequest() : base("logoutForNotifications")
		{
		}
	}
}
