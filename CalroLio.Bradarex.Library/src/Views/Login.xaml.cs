/*
 * Runs the login screen's intro and layout. On first appearance it fades in the logo and text,
 * then fires an auto-login request. If an auto-login failure event arrives, it fades the logos out
 * and reveals the email, password and login controls, then the links. Orientation events switch
 * the main stack between vertical and horizontal and resize the logos. The autoLoginRequested flag
 * limits the intro and request to one per instance.
 */
using FFImageLoading.Forms;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Security;
using System;
using CalroLio.Bradarex.Library.Extensions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Login : View
	{
		/// <summary>
		/// Never reset once set, so later appearances of the same instance skip the intro and the
		/// auto-login request.
		/// </summary>
		private bool autoLoginRequested;

		public Login()
		{
			InitializeComponent();
			autoLoginRequested = false;

			// Both handlers stay subscribed for the life of the instance; the finalizer removes
			// them.
			AsyncEvent<AutoLoginFailedEvent, AutoLoginFailedEventArgs>.Subscribe(OnAutoLoginFailed);
			AsyncEvent<OrientationChangedEvent, OrientationChangedEventArgs>.Subscribe(OnOrientationChanged);
		}

		~Login()
		{
			AsyncEvent<AutoLoginFailedEvent, AutoLoginFailedEventArgs>.Unsubscribe(OnAutoLoginFailed);
			AsyncEvent<OrientationChangedEvent, OrientationChangedEventArgs>.Unsubscribe(OnOrientationChanged);
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();

			if (BradarexApp.Me.CurrentOrientation == DisplayOrientation.Landscape)
			{
				// Replays a portrait-to-landscape change so OnOrientationChanged applies the
				// horizontal layout when the page opens in landscape.
				AsyncEvent<OrientationChangedEvent, OrientationChangedEventArgs>.FireAndForget(this, new OrientationChangedEventArgs { PreviousOrientation = DisplayOrientation.Portrait, CurrentOrientation = DisplayOrientation.Landscape } );
			}

			if (!autoLoginRequested)
			{
				// Set before the fade, so a re-appearance during it starts no second fade and request.
				autoLoginRequested = true;
				await fadeInLogoAndText();
				AsyncEvent<AutoLoginRequestedEvent, AutoLoginRequestedEventArgs>.FireAndForget(this, new AutoLoginRequestedEventArgs());
			}
		}

		private async Task OnOrientationChanged(object sender, OrientationChangedEventArgs args)
		{
			if (args.CurrentOrientation == DisplayOrientation.Portrait)
			{
				mainLayout.Orientation = StackOrientation.Vertical;
				// Before the form shows, logo_text is left to the intro fades; once shown,
				// portrait hides the text and landscape restores it, matching fadeInLoginForm.
				if (form.IsVisible)
				{
					logo_text.IsVisible = false;
					logo_text.Opacity = 0;
				}
				logos.WidthRequest = 320;
			}
			else if (args.CurrentOrientation == DisplayOrientation.Landscape)
			{
				mainLayout.Orientation = StackOrientation.Horizontal;
				if (form.IsVisible)
				{
					logo_text.IsVisible = true;
					logo_text.Opacity = 1;
				}
				logos.WidthRequest = 240;
			}
		}

		private async Task OnAutoLoginFailed(object sender, AutoLoginFailedEventArgs args) => await fadeInLoginForm();

		private async Task fadeInLogoAndText()
		{
			await Task.Delay(100);
			await logo.FadeToOptionally(1, 500);
			await logo_text.FadeToOptionally(1, 500);
			await Task.Delay(500);
			await logos.FadeToOptionally(1, 500);
			// If each fade takes its 500 ms, the intro lasts about 3.1 s: 100 + 500 + 500 + 500 +
			// 500 + 1000 ms.
			await Task.Delay(1000);
		}

		private async Task fadeInLoginForm()
		{
			await logos.FadeToOptionally(0, 500);
			logos.IsVisible = false;

			// In landscape the text stays beside the form.
			if (BradarexApp.Me.CurrentOrientation == DisplayOrientation.Portrait)
			{
				await logo_text.FadeToOptionally(0, 500);
				logo_text.IsVisible = false;
			}


			// The links become visible with the form but fade in last, after a 750 ms pause.
			form.IsVisible = true;
			link_forgotpassword.IsVisible = true;
			link_register.IsVisible = true;

			await entry_email.FadeToOptionally(1, 500);
			await entry_password.FadeToOptionally(1, 500);
			await button_login.FadeToOptionally(1, 500);

			await Task.Delay(750);

			await link_forgotpassword.FadeToOptionally(1, 500);
			await link_register.FadeToOptionally(1, 500);
		}
	}
}
