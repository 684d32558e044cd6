// Stands in for the Android API: Android.App (application, activities, their attributes, notifications).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public string Label { get; set; }

        public string Icon { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    public class Application : Context
    {
        static Application current;

        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
            current = this;
        }

        /// <summary>
        /// The running application object.
        /// </summary>
        public static Context Context => current;

        public override Context ApplicationContext => this;

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Context
    {
        /// <summary>
        /// Raised when an activity asks to start another one; the phone creates it.
        /// </summary>
        internal static event Action<Activity, Type> ActivityStarted;

        /// <summary>
        /// Raised when an activity finishes; the phone removes it.
        /// </summary>
        internal static event Action<Activity> ActivityFinished;

        /// <summary>
        /// Raised when an activity asks for runtime permissions; the phone asks its user. Without a
        /// handler the permissions are granted.
        /// </summary>
        internal static event Action<Activity, string[], int> PermissionsRequested;

        static readonly HashSet<string> grantedPermissions = new HashSet<string>();

        bool requestingPermissions;

        public Activity()
        {
        }

        internal bool IsFinishing { get; private set; }

        public View CurrentFocus => null;

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        internal void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        /// <summary>
        /// The activity comes to the front (after its creation or when the app comes back).
        /// </summary>
        internal virtual void PerformResume()
        {
        }

        /// <summary>
        /// The activity goes to the background.
        /// </summary>
        internal virtual void PerformPause()
        {
        }

        public void StartActivity(Type activityType)
        {
            ActivityStarted?.Invoke(this, activityType);
        }

        public virtual void Finish()
        {
            if (IsFinishing)
            {
                return;
            }
            IsFinishing = true;
            ActivityFinished?.Invoke(this);
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService:
                    return new InputMethodManager();
                default:
                    return null;
            }
        }

        public Permission CheckSelfPermission(string permission)
        {
            lock (grantedPermissions)
            {
                return grantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;
            }
        }

        /// <summary>
        /// One request at a time: a request made while another waits for the user is cancelled
        /// (answered with no permissions). Permissions that are all granted already are answered at once.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            if (requestingPermissions)
            {
                MainLooper.Post(() => OnRequestPermissionsResult(requestCode, new string[0], new Permission[0]));
                return;
            }
            Permission[] granted = new Permission[permissions.Length];
            for (int i = 0; i < permissions.Length; i++)
            {
                granted[i] = Permission.Granted;
            }
            if (PermissionsRequested == null || Array.TrueForAll(permissions, p => CheckSelfPermission(p) == Permission.Granted))
            {
                SendPermissionsResult(requestCode, permissions, granted);
                return;
            }
            requestingPermissions = true;
            PermissionsRequested(this, permissions, requestCode);
        }

        /// <summary>
        /// Records the user's answers and hands them to the activity, as the system does after its dialog.
        /// </summary>
        internal void SendPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            requestingPermissions = false;
            lock (grantedPermissions)
            {
                for (int i = 0; i < permissions.Length; i++)
                {
                    if (grantResults[i] == Permission.Granted)
                    {
                        grantedPermissions.Add(permissions[i]);
                    }
                    else
                    {
                        grantedPermissions.Remove(permissions[i]);
                    }
                }
            }
            MainLooper.Post(() => OnRequestPermissionsResult(requestCode, permissions, grantResults));
        }

        /// <summary>
        /// Permissions the user granted earlier (kept by the phone between runs).
        /// </summary>
        internal static void SetGrantedPermissions(IEnumerable<string> permissions)
        {
            lock (grantedPermissions)
            {
                grantedPermissions.Clear();
                grantedPermissions.UnionWith(permissions);
            }
        }

        internal static string[] GetGrantedPermissions()
        {
            lock (grantedPermissions)
            {
                return new List<string>(grantedPermissions).ToArray();
            }
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        NotificationManager()
        {
        }

        public static NotificationManager FromContext(Context context)
        {
            return new NotificationManager();
        }

        /// <summary>
        /// The phone shows no notifications, so there are none to remove.
        /// </summary>
        public void CancelAll()
        {
        }
    }
}
