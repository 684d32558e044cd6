using Android.App;
using Android.OS;

namespace CalroLio.Bradarex.Spaans.Droid
{
    /// <summary>
    /// The launcher: shows the splash theme while the app starts, then hands over to MainActivity
    /// and leaves no history, so back does not return here.
    /// </summary>
    [Activity(MainLauncher = true, NoHistory = true, Theme = "@style/MainTheme.Splash")]
    public class SplashScreenActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StartActivity(typeof(MainActivity));
            Finish();
        }
    }
}
