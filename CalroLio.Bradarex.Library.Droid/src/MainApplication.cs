using System;
using Android.App;
using Android.Runtime;

namespace CalroLio.Bradarex.Library.Droid
{
    public class MainApplication : Application
    {
        /// <summary>
        /// The first screen of the app; an app returns its own activity type here.
        /// </summary>
        public virtual Type MainActivityType => null;

        public MainApplication(IntPtr handle, JniHandleOwnership transer) : base(handle, transer)
        {
        }
    }
}
