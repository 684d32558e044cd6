/*
 * Request with action "loginForNotifications"; it adds no fields of its own.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class LoginForNotificationsRequest : NotificationRequest
	{
		public LoginForNotificationsRequest() : base("loginForNotifications")
		{
		}
	}
}
