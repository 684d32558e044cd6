/*
 * Android button renderer for OGButton: when the button's AndroidNoRoundedCorners flag is set, it
 * forces CornerRadius to 0 so the button is drawn with square corners.
 */
using Android.Content;
using CalroLio.Bradarex.Library.Droid.Renderer;
using CalroLio.Bradarex.Library.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(CalroLio.Bradarex.Library.Views.OGButton), typeof(CalroLio.Bradarex.Library.Droid.Renderer.OGButtonRenderer))]
namespace CalroLio.Bradarex.Library.Droid.Renderer
{
    public class OGButtonRenderer : ButtonRenderer
    {
        public OGButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);

            // Plain Buttons, and calls made while there is no native control, are left as the base
            // renderer set them up.
            if (e.NewElement is not OGButton element) return;
            if (Control == null) return;

            if (element.AndroidNoRoundedCorners)
            {
                // This writes to the shared element, so any other code that reads CornerRadius
                // will also see 0.
                element.CornerRadius = 0;
            }
        }
    }
}
