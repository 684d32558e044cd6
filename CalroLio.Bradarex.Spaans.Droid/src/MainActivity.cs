/*
 * Declares the Android activity that runs the shared App type through the library's generic
 * BradarexDroidApp base, overriding only the App Center app ID.
 */
using CalroLio.Bradarex.Library.Droid;

namespace CalroLio.Bradarex.Spaans.Droid
{
    /// <summary>
    /// Listing ScreenSize and Orientation stops Android recreating the activity on rotation;
    /// MainLauncher is false, so another activity must start it.
    /// </summary>
    [global::Android.App.ActivityAttribute(
        Theme = "@style/MainTheme",
        MainLauncher = false,
        ConfigurationChanges =
            global::Android.Content.PM.ConfigChanges.ScreenSize |
            global::Android.Content.PM.ConfigChanges.Orientation)]
    public class MainActivity : BradarexDroidApp<App>
    {
        protected override string AppCenterAppID
        {
            get
            {
                return "00000000-0000-0000-0000-000000000000";
            }
        }
    }
}
