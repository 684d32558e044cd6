/*
 * Adjusts the native Android text field for OGEntry elements that have AndroidNoUnderline set. On
 * each element change the base renderer runs first, so the native control exists. Any other Entry,
 * or a missing control, is left untouched. Otherwise the background is cleared, the padding is
 * evened and the text is centred vertically.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using CalroLio.Bradarex.Library.Droid.Renderer;
using CalroLio.Bradarex.Library.Views;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(CalroLio.Bradarex.Library.Views.OGEntry), typeof(CalroLio.Bradarex.Library.Droid.Renderer.OGEntryRenderer))]
namespace CalroLio.Bradarex.Library.Droid.Renderer
{
    public class OGEntryRenderer : EntryRenderer
    {
        public OGEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement is not OGEntry element) return;
            if (Control == null) return;

            if (element.AndroidNoUnderline)
            {
                // The underline is drawn by the default background, so a transparent background
                // colour removes it.
                Control.SetBackgroundColor(Color.Transparent);
                // Bottom padding is set to the top padding so the text sits centred once the
                // underline is gone.
                Control.SetPadding(Control.PaddingLeft, Control.PaddingTop, Control.PaddingRight, Control.PaddingTop);
                Control.Gravity = GravityFlags.CenterVertical;
                // SetForegroundGravity is called only on Android M and later.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    Control.SetForegroundGravity(GravityFlags.CenterVertical);
                }

            }
        }
    }
}
