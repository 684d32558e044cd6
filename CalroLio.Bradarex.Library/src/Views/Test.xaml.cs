/*
 * Forwards position changes from either the Xamarin.Forms carousel or the CarouselView plugin into
 * one synchronous CarouselViewPositionChangedEvent. On iOS it lets the side menu open only while
 * the first item is shown, and re-enables the menu when the view disappears.
 */
using CalroLio.Bradarex.Library.Events;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Test : View
	{
		#region Constructor

		public Test()
		{
			InitializeComponent();
		}

		#endregion 

		#region on Pop from Nav Stack

		protected override void OnDisappearing()
		{
			// Position changes can leave the menu disabled, so it is restored on iOS when the view
			// goes away.
			if (Device.RuntimePlatform == Device.iOS)
			{
				BradarexApp.Me.SetMenuCanOpen(true);
			}

			base.OnDisappearing();
		}
		#endregion


		#region On position changed

		void carouselView_PositionSelected(System.Object sender, Xamarin.Forms.PositionChangedEventArgs e)
		{
			firePositionChangedEvent(e.CurrentPosition);
		}

		/// <summary>
		/// The plugin reports the new index as NewValue, and both handlers share one firing path.
		/// </summary>
		void CarouselViewControl_PositionSelected(System.Object sender, CarouselView.FormsPlugin.Abstractions.PositionSelectedEventArgs e)
		{
			firePositionChangedEvent(e.NewValue);
		}

		void firePositionChangedEvent(int newIndex)
		{

			SyncEvent<CarouselViewPositionChangedEvent, CarouselViewPositionChangedEventArgs>.Fire(this, new CarouselViewPositionChangedEventArgs
			{
				Position = newIndex
			});

			// For example, index 2 disables the menu and index 0 enables it again.
			if (Device.RuntimePlatform == Device.iOS)
			{
				BradarexApp.Me.SetMenuCanOpen(newIndex == 0);
			}
		}

		#endregion
     }
}
