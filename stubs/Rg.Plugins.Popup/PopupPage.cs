// Stands in for Rg.Plugins.Popup.Pages.PopupPage: a page shown on the popup stack above the main page.
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty = BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public bool CloseWhenBackgroundIsClicked
        {
            get { return (bool)GetValue(CloseWhenBackgroundIsClickedProperty); }
            set { SetValue(CloseWhenBackgroundIsClickedProperty, value); }
        }

        /// <summary>
        /// Animation is null unless set in this stub, while the plugin's PopupPage starts with a
        /// ScaleAnimation.
        /// </summary>
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create(nameof(Animation), typeof(ScaleAnimation), typeof(PopupPage));

        public ScaleAnimation Animation
        {
            get { return (ScaleAnimation)GetValue(AnimationProperty); }
            set { SetValue(AnimationProperty, value); }
        }
    }
}
