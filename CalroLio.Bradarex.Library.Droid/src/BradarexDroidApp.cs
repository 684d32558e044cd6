using Android.Content.PM;
using Android.OS;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms.Platform.Android;

namespace CalroLio.Bradarex.Library.Droid
{
    /// <summary>
    /// Base activity of an app: app monitoring, Xamarin.Essentials and Forms are started before
    /// TApp is created, because its constructor already uses them.
    /// </summary>
    public abstract class BradarexDroidApp<TApp> : FormsAppCompatActivity where TApp : BradarexApp, new()
    {
        protected abstract string AppCenterAppID { get; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AppCenter.Start(AppCenterAppID, typeof(Analytics));
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new TApp());
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
