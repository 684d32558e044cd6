/*
 * Platform hook to clear all notifications and check notification permission.
 */
namespace CalroLio.Bradarex.Library.Interfaces.DependencyServices
{
    public interface IClearNotifications
    {
        void ClearAllNotifications();

        void CheckNotificationPermission();
    }
}
