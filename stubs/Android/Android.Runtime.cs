// Stands in for the Android API: Android.Runtime (Xamarin.Android's binding runtime).
using System;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0
    }

    public interface IJavaObject
    {
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Resource ids need no fixing up here: no compiled Android resources exist.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}
