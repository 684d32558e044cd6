using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// Shows the loading text with a spinner while a request runs; the view model closes it.
    /// </summary>
    public class LoadingPopup : PopupPage
    {
        public LoadingPopup()
        {
            BackgroundColor = Color.FromHex( "#A0000000" );
            CloseWhenBackgroundIsClicked = false;

            ActivityIndicator activityIndicator = new ActivityIndicator { IsRunning = true, VerticalOptions = LayoutOptions.Center };
            activityIndicator.SetDynamicResource( ActivityIndicator.ColorProperty, "colorMain" );

            Label text = new Label { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.StartAndExpand };
            text.SetBinding( Label.TextProperty, nameof( ViewModels.LoadingPopup.Text ) );

            StackLayout layout = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { activityIndicator, text } };
            layout.SetDynamicResource( StackLayout.SpacingProperty, "medium" );

            Frame frame = new Frame
            {
                Padding = new Thickness( 24, 16 ),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = layout
            };
            frame.SetDynamicResource( BackgroundColorProperty, "colorWindowBackground" );

            Content = frame;
        }

        /// <summary>
        /// Returning true consumes the back press; the popup closes only when its request ends.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
