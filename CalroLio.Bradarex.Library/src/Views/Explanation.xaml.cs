/*
 * Relays carousel position changes as a CarouselViewPositionChangedEvent and, on iOS, lets the app
 * menu open only while the first position is shown, restoring it when the view disappears.
 */
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Explanation : View
	{
		#region Constructor

		public Explanation()
		{
			InitializeComponent();
		}

        #endregion

        #region On...

        protected override void OnDisappearing()
        {
            if ( Device.RuntimePlatform == Device.iOS )
            {
                // Leaving at a position other than 0 would otherwise keep the menu disabled.
                BradarexApp.Me.SetMenuCanOpen(true);
            }
            base.OnDisappearing();
        }

        #endregion

        #region Event Handlers

        private void carouselView_PositionSelected(object sender, PositionChangedEventArgs e)
        {
            firePositionChangedEvent(e.CurrentPosition);
        }

        /// <summary>
        /// Both handlers feed the same helper, so either carousel event yields one broadcast.
        /// </summary>
        private void CarouselViewControl_PositionSelected(object sender, CarouselView.FormsPlugin.Abstractions.PositionSelectedEventArgs e)
        {
            firePositionChangedEvent(e.NewValue);
        }

        #endregion

        #region Private Methods

        private void firePositionChangedEvent(int newIndex)
        {
            CarouselViewPositionChangedEvent.Fire(this, new CarouselViewPositionChangedEventArgs()
            {
                Position = newIndex
            });

            if ( Device.RuntimePlatform == Device.iOS )
            {
                // Position 0 gives true and position 2 gives false, blocking the menu away from
                // the start.
                BradarexApp.Me.SetMenuCanOpen(newIndex == 0);
            }
        }

        #endregion
    }
}
