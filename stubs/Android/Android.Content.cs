// Stands in for the Android API: Android.Content, Android.Content.PM and Android.Manifest.
using System;
using Android.Content.PM;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";

        static readonly ContentResolver contentResolver = new ContentResolver();
        static readonly PackageManager packageManager = new PackageManager();

        public ContentResolver ContentResolver => contentResolver;

        public virtual Context ApplicationContext => Android.App.Application.Context;

        public PackageManager PackageManager => packageManager;

        /// <summary>
        /// Here the name comes from PackageManager.Installed and is null until that is set; on
        /// Android a context always reports its own package's name.
        /// </summary>
        public string PackageName => PackageManager.Installed?.PackageName;
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal ContentResolver()
        {
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    [Flags]
    public enum PackageInfoFlags
    {
    }

    public class PackageInfo : Java.Lang.Object
    {
        internal PackageInfo()
        {
        }

        internal string PackageName { get; set; }

        public string VersionName { get; internal set; }

        public int VersionCode { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// The installed app's package (from its manifest), set by the phone when it installs the app.
        /// </summary>
        internal static PackageInfo Installed { get; set; }

        internal PackageManager()
        {
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // Only the one Installed package is known here, so any other name throws, where
            // Android finds every installed package.
            if (Installed == null || Installed.PackageName != packageName)
            {
                throw new NameNotFoundException(packageName);
            }
            return Installed;
        }

        public class NameNotFoundException : Exception
        {
            internal NameNotFoundException(string name) : base(name)
            {
            }
        }
    }
}

namespace Android
{
    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
        }
    }
}
