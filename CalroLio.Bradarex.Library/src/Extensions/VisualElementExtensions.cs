/*
 * Wraps the Xamarin.Forms fade and translate animations so they run only when the platform reports
 * animations enabled. Otherwise the end value is set directly and the returned task is already
 * complete, so callers can await either way.
 */
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Extensions
{
    /// <summary>
    /// Animations run only when the device has them switched on; otherwise the element jumps to
    /// the end value.
    /// </summary>
    public static class VisualElementExtensions
    {
        public static async Task FadeToOptionally(this VisualElement element, double opacity, uint length)
        {
            if (animationsEnabled)
            {
                await element.FadeTo(opacity, length);
            }
            else
            {
                element.Opacity = opacity;
            }
        }

        public static async Task TranslateToOptionally(this VisualElement element, double x, double y, uint length, Easing easing = null)
        {
            if (animationsEnabled)
            {
                await element.TranslateTo(x, y, length, easing);
            }
            else
            {
                element.TranslationX = x;
                element.TranslationY = y;
            }
        }

        /// <summary>
        /// Looked up through DependencyService on every call, so a changed device setting applies
        /// to the next animation; the platform project must register an IAnimationsChecker.
        /// </summary>
        private static bool animationsEnabled => DependencyService.Get<IAnimationsChecker>().AreAnimationsEnabled;
    }
}
