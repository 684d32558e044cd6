using Xamarin.Forms;

using CalroLio.Bradarex.Library.Extensions;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// One test day of a week: the short day name over the day number. A tap runs the view model's
    /// ClickCommand; the theme's Day style colours the background by Done.
    /// </summary>
    public class Day : Control
    {
        #region Properties

        public static readonly BindableProperty DoneProperty = BindableProperty.Create( nameof( Done ), typeof( bool ), typeof( Day ), false );

        public bool Done
        {
            get { return (bool)GetValue( DoneProperty ); }
            set { SetValue( DoneProperty, value ); }
        }

        /// <summary>
        /// Follows the view model's StartAnimation: true fades the day in, false fades it out.
        /// </summary>
        private static readonly BindableProperty StartAnimationProperty = BindableProperty.Create( "StartAnimation", typeof( bool ), typeof( Day ), false, propertyChanged: startAnimationChanged );

        #endregion

        #region Constructors

        public Day()
        {
            // Hidden until the calendar fades the days in one after another.
            Opacity = 0;
            SetDynamicResource( WidthRequestProperty, "maximumDayWidth" );
            SetDynamicResource( HeightRequestProperty, "maximumDayWidth" );

            Label name = new Label { HorizontalOptions = LayoutOptions.Center };
            name.SetDynamicResource( Label.TextColorProperty, "colorButtonText" );
            name.SetDynamicResource( Label.FontSizeProperty, "fontSize_small" );
            name.SetBinding( Label.TextProperty, nameof( ViewModels.Day.Name ) );

            Label number = new Label { HorizontalOptions = LayoutOptions.Center };
            number.SetDynamicResource( Label.TextColorProperty, "colorButtonText" );
            number.SetDynamicResource( Label.FontSizeProperty, "fontSize_xlarge" );
            number.SetBinding( Label.TextProperty, nameof( ViewModels.Day.Number ) );

            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children = { name, number }
            };

            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.SetBinding( TapGestureRecognizer.CommandProperty, nameof( ViewModels.Day.ClickCommand ) );
            GestureRecognizers.Add( tap );

            this.SetBinding( StartAnimationProperty, nameof( ViewModels.Day.StartAnimation ) );
        }

        #endregion

        #region Events

        private static async void startAnimationChanged( BindableObject bindable, object oldValue, object newValue )
        {
            Day day = bindable as Day;
            if( day == null ) return;

            await day.FadeToOptionally( (bool)newValue ? 1 : 0, 250 );
        }

        #endregion
    }
}
