/*
 * Reports platform, device and app details to shared code through the Xamarin.Forms dependency
 * service. The device fields are read straight from Android.OS.Build on each access. The app
 * version is read from the package manager on first access and then cached. The two Firebase
 * methods await the installation and messaging tasks and return their results as strings.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Gms.Extensions;
using Firebase.Installations;
using Firebase.Messaging;
using CalroLio.Bradarex.Library.Droid.DependencyServices;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;

[assembly: Xamarin.Forms.Dependency(typeof(global::CalroLio.Bradarex.Library.Droid.DependencyServices.DeviceInfo))]
namespace CalroLio.Bradarex.Library.Droid.DependencyServices
{
    public class DeviceInfo : IDeviceInfo
    {
        public string Platform { get { return "Android"; } }

        /// <summary>
        /// Stays null until AppVersion is first read, and getAppVersion then fills it.
        /// </summary>
        AppVersion appVersion;

        /// <summary>
        /// The package version is read once and then cached.
        /// </summary>
        public AppVersion AppVersion => appVersion ?? (appVersion = getAppVersion());

        public string OEM => global::Android.OS.Build.Manufacturer;

        public string Model => global::Android.OS.Build.Model;

        public string OSVersion => global::Android.OS.Build.VERSION.Release;

        public async Task<string> GetFirebaseDeviceID()
        {
            // The installation ID and push token calls both need Firebase to be initialised, and
            // they fault when the lookup fails.
            return (await FirebaseInstallations.Instance.GetId().AsAsync<Java.Lang.Object>()).ToString();
        }

        public async Task<string> GetFirebaseToken()
        {
            return (await FirebaseMessaging.Instance.GetToken()).ToString();
        }

        AppVersion getAppVersion()
        {
            global::Android.Content.Context application = Application.Context.ApplicationContext;
            PackageInfo info = application.PackageManager.GetPackageInfo(application.PackageName, 0);
            // The integer version code becomes a string, so a code of 42 is returned as "42".
            return new AppVersion
            {
                Name = info.VersionName,
                Code = info.VersionCode.ToString()
            };
        }
    }
}
