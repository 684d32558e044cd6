// Stands in for the Android API: Android.Graphics and Android.Util.
namespace Android.Graphics
{
    public struct Color
    {
        internal Color(int argb)
        {
            ToArgb = argb;
        }

        internal int ToArgb { get; }

        public static Color Transparent => new Color(0);
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
    }
}
