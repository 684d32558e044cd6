/*
 * Registers the app's Android application class, which extends the library's MainApplication and
 * reports SplashScreenActivity as its MainActivityType.
 */
using System;
using Android.App;
using Android.Runtime;
using Android.Content;

namespace CalroLio.Bradarex.Spaans.Droid
{
    [Application]
    public class MainApplication : CalroLio.Bradarex.Library.Droid.MainApplication
    {
        public override Type MainActivityType
        {
            get
            {
                return typeof(SplashScreenActivity);
            }
        }

        /// <summary>
        /// Android needs this handle-and-ownership constructor to create the managed application
        /// object.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transer) : base(handle, transer)
        {
        }
    }
}
