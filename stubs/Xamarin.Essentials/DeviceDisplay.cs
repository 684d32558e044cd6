// Stands in for Xamarin.Essentials.DeviceDisplay and its display types: it reports the phone's orientation.
using System;

namespace Xamarin.Essentials
{
    public enum DisplayOrientation
    {
        Portrait,
        Landscape
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(DisplayOrientation orientation)
        {
            Orientation = orientation;
        }

        public DisplayOrientation Orientation { get; }
    }

    public class DisplayInfoChangedEventArgs : EventArgs
    {
        public DisplayInfoChangedEventArgs(DisplayInfo displayInfo)
        {
            DisplayInfo = displayInfo;
        }

        public DisplayInfo DisplayInfo { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; private set; } = new DisplayInfo(DisplayOrientation.Portrait);

        public static event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged;

        /// <summary>
        /// Stand-in hook: the phone calls this when it is rotated.
        /// </summary>
        public static void SetOrientation(DisplayOrientation orientation)
        {
            MainDisplayInfo = new DisplayInfo(orientation);
            MainDisplayInfoChanged?.Invoke(null, new DisplayInfoChangedEventArgs(MainDisplayInfo));
        }
    }
}
