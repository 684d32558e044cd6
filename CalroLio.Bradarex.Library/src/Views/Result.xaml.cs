/*
 * Shows a final score as percentage text and reveals three buttons and the banner. The caller
 * supplies FinalPercentage, a bindable int. When the view appears, showEverything copies that
 * value into the numeric counter and formats it into CurrentPercentage, which notifies bindings.
 * It then makes the explanation, score-progress and share buttons visible at full opacity and
 * switches the banner on.
 */
using CalroLio.Bradarex.Library.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Result : View
    {
        /// <summary>
        /// Defaults to 0 and binds one way, so a result page with no bound value shows "0%".
        /// </summary>
        public static readonly BindableProperty FinalPercentageProperty = BindableProperty.Create(propertyName: "FinalPercentage", returnType: typeof(int), typeof(Result), defaultValue: 0, defaultBindingMode: BindingMode.OneWay);

        public int FinalPercentage
        {
            get { return (int)GetValue(FinalPercentageProperty); }
            set { SetValue(FinalPercentageProperty, value); }
        }

        private String currentPercentage;
        /// <summary>
        /// Numeric twin of currentPercentage; the string is always rebuilt from this number.
        /// </summary>
        private int currentPercentage_number;
        /// <summary>
        /// Raising the change notification in the setter is what makes bound XAML text refresh;
        /// assigning the backing field directly would leave the display stale.
        /// </summary>
        public String CurrentPercentage
        {
            get { return currentPercentage; }
            set
            {
                currentPercentage = value;
                this.OnPropertyChanged("CurrentPercentage");
            }
        }
        protected override Banner Banner { get { return banner; } }

        public Result()
        {
            // Keeps the banner hidden until the result and buttons are in place, where
            // showEverything turns it back on.
            ShowBannerFromView = false;

            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            showEverything();
        }

        private async Task incrementScore()
        {
            if (currentPercentage_number < FinalPercentage)
            {
                await Task.Delay(15);
                currentPercentage_number++;

                if (currentPercentage_number > FinalPercentage)
                {
                    currentPercentage_number = FinalPercentage;
                }
            }

            CurrentPercentage = String.Format("{0}%", currentPercentage_number);

            if (currentPercentage_number < FinalPercentage)
            {
                await incrementScore();
            }
            else
            {
                await Task.Delay(500);
                button_explanation.IsVisible = true;
                await button_explanation.FadeToOptionally(1, 500);
                button_scoreprogress.IsVisible = true;
                await button_scoreprogress.FadeToOptionally(1, 500);
                button_share.IsVisible = true;
                await button_share.FadeToOptionally(1, 500);

                ShowBannerFromView = true;
            }
        }

        private void showEverything()
        {
            currentPercentage_number = FinalPercentage;
            // For example, a FinalPercentage of 75 becomes the text "75%".
            CurrentPercentage = String.Format("{0}%", currentPercentage_number);
            button_explanation.IsVisible = true;
            // Opacity is set along with visibility so the buttons are fully opaque when shown.
            button_explanation.Opacity = 1;
            button_scoreprogress.IsVisible = true;
            button_scoreprogress.Opacity = 1;
            button_share.IsVisible = true;
            button_share.Opacity = 1;

            ShowBannerFromView = true;
        }
    }
}
