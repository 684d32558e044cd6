// Stands in for the Android API: Android.Views and Android.Views.InputMethods.
using System;
using Android.Content;
using Android.OS;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        CenterVertical = 16
    }

    public class View : Java.Lang.Object
    {
        sealed class WindowBinder : Java.Lang.Object, IBinder
        {
        }

        /// <summary>
        /// Every view here returns this one shared token, even when it is not attached; on Android
        /// the token belongs to the view's window and is null while the view is detached.
        /// </summary>
        static readonly IBinder windowToken = new WindowBinder();

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public IBinder WindowToken => windowToken;

        public bool HorizontalScrollBarEnabled { get; set; } = true;

        public bool VerticalScrollBarEnabled { get; set; } = true;

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        internal int PaddingBottom { get; private set; }

        internal bool IsScrollContainer { get; private set; }

        internal Android.Graphics.Color? BackgroundColor { get; private set; }

        internal GravityFlags ForegroundGravity { get; private set; }

        public void SetScrollContainer(bool isScrollContainer)
        {
            IsScrollContainer = isScrollContainer;
        }

        public virtual void SetBackgroundColor(Android.Graphics.Color color)
        {
            BackgroundColor = color;
        }

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public virtual void SetForegroundGravity(GravityFlags gravity)
        {
            ForegroundGravity = gravity;
        }
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
    }

    public sealed class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager()
        {
        }

        /// <summary>
        /// The phone has no on-screen keyboard, so there is none to hide.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            return false;
        }
    }
}
