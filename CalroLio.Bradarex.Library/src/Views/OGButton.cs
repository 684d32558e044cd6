/*
 * Extends Button with one bindable boolean flag that XAML, styles and bindings can set through the
 * property system.
 */
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    public class OGButton : Button
    {
        /// <summary>
        /// Defaults to true, so the flag is on unless set false.
        /// </summary>
        public static readonly BindableProperty AndroidNoRoundedCornersProperty =
            BindableProperty.Create(nameof(AndroidNoRoundedCorners), typeof(bool), typeof(OGButton), true, BindingMode.OneWay);

        public bool AndroidNoRoundedCorners
        {
            get
            {
                return (bool)GetValue(AndroidNoRoundedCornersProperty);
            }
            set
            {
                SetValue(AndroidNoRoundedCornersProperty, value);
            }
        }
    }
}
