/*
 * Converts Xamarin.Forms colors, with channels 0 to 1, to System.Drawing colors with 0 to 255; 0.5
 * truncates to 127.
 */
namespace CalroLio.Bradarex.Library.Extensions
{
    public static class ColorExtensions
    {
        public static System.Drawing.Color ToSystemColor(this Xamarin.Forms.Color color)
        {
            return System.Drawing.Color.FromArgb((int)(color.A * 255), (int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255));
        }
    }
}
