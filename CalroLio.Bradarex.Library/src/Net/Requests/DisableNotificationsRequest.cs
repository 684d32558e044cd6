/*
 * Request with action "disableNotifications"; it adds no fields of its own.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
	internal class DisableNotificationsRequest : NotificationRequest
	{
		public DisableNotificationsRequest() : base("disableNotifications")
		{
		}
	}
}
