using Android.App;
using Firebase.Messaging;
using CalroLio.Bradarex.Library.Events;

namespace CalroLio.Bradarex.Library.Droid.Services
{
    /// <summary>
    /// Receives the phone's new notification token from Firebase and tells the app, which then
    /// logs in for notifications again.
    /// </summary>
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FirebaseNotificationService : FirebaseMessagingService
    {
        public override void OnNewToken(string token)
        {
            base.OnNewToken(token);
            AsyncEvent<NotificationDeviceTokenChangedEvent, NotificationDeviceTokenChangedEventArgs>.FireAndForget(this, new NotificationDeviceTokenChangedEventArgs());
        }
    }
}
