/*
 * Base page that takes its background color from an app resource, binds itself to whatever view
 * model becomes its binding context, and slides a banner into view when both the page and the view
 * model allow it. A change to either flag calls CheckAnimateBanner, which animates only when both
 * flags are true and a subclass supplies a Banner.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Interfaces;

namespace CalroLio.Bradarex.Library.Views
{
    public abstract class View : ContentPage, IView
    {
        public View()
        {
            // The constructor reads the app's resources, so BradarexApp.Me has to be available
            // before any page is created.
            BackgroundColor = BradarexApp.Me.GetResource<Color>( "colorWindowBackground" );
        }

        public bool OnBackButtonPressed2()
        {
            return true;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // This runs on every binding context change, so the view re-binds to each new view
            // model.
            this.BindViewToViewModel( BindingContext );
        }

        private static void ShowBannerChanged( BindableObject bindable, object oldValue, object newValue )
        {
            View v = bindable as View;
            if( v == null ) return;
            v.CheckAnimateBanner();
        }

        private bool showBannerFromView = true;
        protected bool ShowBannerFromView
        {
            get => showBannerFromView;
            set
            {
                showBannerFromView = value;
                // Setting true while the view model flag is already true starts the animation at
                // once; setting false does not stop one already running.
                CheckAnimateBanner();
            }
        }

        public bool ShowBannerFromViewModel
        {
            get { return (bool)GetValue(ShowBannerFromViewModelProperty); }
            set { SetValue(ShowBannerFromViewModelProperty, value); }
        }

        protected void CheckAnimateBanner()
        {
            // The base Banner is null, so a page that doesn't override it never animates.
            if( this.Banner == null ) return;

            if( ShowBannerFromView && ShowBannerFromViewModel )
            {
                AnimateBanner();
            }
        }

        protected virtual Banner Banner => null;

        protected virtual async void AnimateBanner()
        {
            // A banner still showing is faded out and hidden first, so a repeat trigger restarts
            // the slide from below, opaque again.
            if( Banner.IsVisible )
            {
                await Banner.FadeToOptionally( 0, Banner.ANIMATION_DURATION );
                Banner.IsVisible = false;
                Banner.Opacity = 1;
            }

            // Drops the banner one height below its place at once, so the 500 ms slide back to its
            // place reads as rising into view.
            await Banner.TranslateToOptionally( 0, Banner.HeightRequest, 0 );
            Banner.IsVisible = true;
            await Banner.TranslateToOptionally( 0, 0, Banner.ANIMATION_DURATION, Easing.SinIn );
        }

        public IViewModel ViewModel
        {
            get => BindingContext as IViewModel;
            set => BindingContext = value;
        }

        /// <summary>
        /// The default is false, so the banner stays hidden until the view model supplies true;
        /// ShowBannerChanged runs only when the value actually changes.
        /// </summary>
        public static readonly BindableProperty ShowBannerFromViewModelProperty = BindableProperty.Create( "ShowBannerFromViewModel", typeof( bool ), typeof( View ), false, BindingMode.OneWay, null, ShowBannerChanged );
    }
}
