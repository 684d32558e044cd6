/*
 * Android side of the notification dependency service: it cancels every notification this app has
 * posted and, on Android 13 or later, asks the current activity for the post-notifications runtime
 * permission when that permission has not been granted.
 */
using Android.App;
using Android.OS;
using CalroLio.Bradarex.Library.Droid.DependencyServices;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(global::CalroLio.Bradarex.Library.Droid.DependencyServices.ClearNotifications))]
namespace CalroLio.Bradarex.Library.Droid.DependencyServices
{
    class ClearNotifications : Interfaces.DependencyServices.IClearNotifications
	{
		public void ClearAllNotifications()
		{
			NotificationManager.FromContext(Application.Context).CancelAll();
		}

		public void CheckNotificationPermission()
		{
			if (Build.VERSION.SdkInt < BuildVersionCodes.Tiramisu)
			{
				return; // perms not needed below Android 13
			}

			Activity currentActivity = Platform.CurrentActivity;
			string perm = global::Android.Manifest.Permission.PostNotifications;
			// The request is only made when the permission is missing; the user's answer comes
			// back through the activity's permission-result callback with request code 1.
			if (currentActivity.CheckSelfPermission(perm) != global::Android.Content.PM.Permission.Granted)
			{
				currentActivity.RequestPermissions(new string[] { perm }, 1); // 1 = Notifications
			}
		}
	}
}
