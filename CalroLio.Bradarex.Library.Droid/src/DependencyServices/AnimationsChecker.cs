/*
 * Reports whether the device plays animator-based animations by reading Android's global animator
 * duration scale, and is registered as the Xamarin.Forms dependency for IAnimationsChecker.
 */
using Android.App;
using Android.Content;
using Android.Provider;
using CalroLio.Bradarex.Library.Droid.DependencyServices;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;

[assembly: Xamarin.Forms.Dependency(typeof(global::CalroLio.Bradarex.Library.Droid.DependencyServices.AnimationsChecker))]
namespace CalroLio.Bradarex.Library.Droid.DependencyServices
{
    public class AnimationsChecker : Interfaces.DependencyServices.IAnimationsChecker
    {
        public bool AreAnimationsEnabled
        {
            get
            {
                try
                {
                    // A scale of 0 means animations are switched off; the default of 1 applies
                    // when the setting is absent, so an unset value counts as enabled.
                    return global::Android.Provider.Settings.Global.GetFloat(Application.Context.ContentResolver, global::Android.Provider.Settings.Global.AnimatorDurationScale, 1f) > 0f;
                }
                catch
                {
                    // If reading the setting throws, animations are assumed to be on.
                    return true; 
                }
            }
        }
    }
}
