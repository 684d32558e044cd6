/*
 * Drives the sign-in screen. Email and password come in through bindings and are stored on the
 * User model, the password only as a hash, and CanLogin becomes true once both are present. A
 * login starts from the command or from an auto-login event. It first fetches and stores the
 * server settings, then logs in, saves the returned user, registers for notifications,
 * unsubscribes this view model's events and opens the calendar page. A failed step, a cancellation
 * or missing input fires AutoLoginFailedEvent. A menu tap cancels a running login; if none is
 * running, the tap blocks later auto-login requests.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net;
using CalroLio.Bradarex.Library.Net.Responses;
using CalroLio.Bradarex.Library.Resources;

namespace CalroLio.Bradarex.Library.ViewModels {

	public class Login : ViewModel<User> {

		#region fields

		/// <summary>
		/// Exists only while _fullLogin runs and is nulled in its finally block, so a non-null,
		/// uncancelled value means a login can still be stopped.
		/// </summary>
		private CancellationTokenSource cancelLogin;
		/// <summary>
		/// Set by a menu tap when no cancellable login is running. Nothing here resets it, so every
		/// later auto-login request fires the failure event instead of logging in.
		/// </summary>
		private bool autoLoginCancelledBeforeItCouldStart = false;

		/// <summary>
		/// Plain text kept only for the binding; the model holds the hash.
		/// </summary>
		private string password;

		private RelayCommand loginCommand;
		private RelayCommand forgotPasswordCommand;
		private RelayCommand registerCommand;

		#endregion


		#region properties

		public string EmailAddress {
			get { return Model.EmailAddress; }
			set {
				Model.EmailAddress = value;
				NotifyPropertyChanged(nameof(EmailAddress), nameof(CanLogin));
			}
		}

		public string Password {
			// Returns the plain text only while a hash exists, so an empty entry reads back as
			// null.
			get { return Model.PasswordHashed != null ? password : null; }
			set {
				password = value;
				// Empty input clears the hash rather than hashing an empty string, which keeps
				// CanLogin false.
				Model.PasswordHashed = string.IsNullOrEmpty(password) ? null : Server.HashPassword(password);
				NotifyPropertyChanged(nameof(Password), nameof(CanLogin));
			}
		}

		public ImageSource Logo { get { return BradarexApp.Me.LoginLogo; } }
		public ImageSource LogoText { get { return BradarexApp.Me.LoginText; } }
		public ImageSource Logos { get { return BradarexApp.Me.LoginLogos; } }

		public RelayCommand LoginCommand {
			// The command is disabled while busy. fullLogin checks IsBusy again because the
			// auto-login event reaches it without going through the command.
			get { return loginCommand ?? (loginCommand = new AsyncRelayCommand(fullLogin, () => { return !IsBusy; }, this)); }
		}

		public bool CanLogin {
			// Checks the hash, not the plain password.
			get { return !string.IsNullOrWhiteSpace(Model?.EmailAddress) && !string.IsNullOrWhiteSpace(Model?.PasswordHashed); }
		}

		public RelayCommand ForgotPasswordCommand {
			get { return forgotPasswordCommand ?? (forgotPasswordCommand = new AsyncRelayCommand(forgotPassword, () => { return !IsBusy; }, this)); }
		}

		public RelayCommand RegisterCommand {
			get { return registerCommand ?? (registerCommand = new AsyncRelayCommand(register, () => { return !IsBusy; }, this)); }
		}

		#endregion


		#region constructors

		public Login() : base() {

		}

		#endregion


		#region methods

		public override void SetEvents(bool subscribe) {
			base.SetEvents(subscribe);
			AsyncEvent<AutoLoginRequestedEvent, AutoLoginRequestedEventArgs>.Set(subscribe, onAutoLoginRequested);
			AsyncEvent<MenuItemTappedEvent, MenuItemTappedEventArgs>.Set(subscribe, menuItemTapped);
		}

		private async Task menuItemTapped(object sender, MenuItemTappedEventArgs e) {
			// The else branch also runs when the current login's cancellation was already
			// requested.
			if (cancelLogin != null && !cancelLogin.IsCancellationRequested) {
				cancelLogin.Cancel();
			} else {
				autoLoginCancelledBeforeItCouldStart = true;
			}
		}

		private async Task onAutoLoginRequested(object sender, AutoLoginRequestedEventArgs args) {
			if(!autoLoginCancelledBeforeItCouldStart) {
				await fullLogin();
			} else {
				AsyncEvent<AutoLoginFailedEvent, AutoLoginFailedEventArgs>.FireAndForget(this, new AutoLoginFailedEventArgs());
			}
		}

		private async Task fullLogin() {
			if (!IsBusy) {
				await Execute(_fullLogin);
			}
		}

		/// <summary>
		/// Settings must be stored before the login call, and a failed settings fetch skips the
		/// login. Cancellation arrives as OperationCanceledException and counts as failure.
		/// Clearing the source in finally sends later menu taps to the flag branch.
		/// </summary>
		private async Task _fullLogin() {
			bool success = false;
			if (CanLogin) {
				try {
					cancelLogin = new CancellationTokenSource();

					success = await getSettingsFromServer(cancelLogin.Token);

					if (success) {
						success = await login(cancelLogin.Token);
					}
				} catch (OperationCanceledException) {
					success = false;
				} finally {
					cancelLogin = null;
				}
			}
			if (!success) {
				AsyncEvent<AutoLoginFailedEvent, AutoLoginFailedEventArgs>.FireAndForget(this, new AutoLoginFailedEventArgs());
			}
		}

		private async Task<bool> getSettingsFromServer(CancellationToken cancel) {
			ServerSettingsResponse response = await BradarexApp.Me.Server.GetServerSettings(cancel);
			// On error the settings are not stored.
			if (response.HasError) {
				await ShowError(response.Error);
				return false;
			}

			await BradarexApp.Me.StoreServerSettings(response.Model);
			return true;
		}
		private async Task<bool> login(CancellationToken cancel) {
			LoginResponse response = await BradarexApp.Me.Server.Login(Model, cancel);
			if (response.HasError) {
				await ShowError(response.Error);
				return false;
			}

			BradarexApp.Me.IsUserLoggedIn = true;

			// The last-login time is stamped with local time before the model is applied and
			// written to the database.
			response.Model.LastLogin = System.DateTime.Now;

			await SetModel(response.Model);
			await BradarexApp.Me.Database.SetUser(response.Model);

			// Uses CancellationToken.None, so cancelling the login does not reach this call.
			BradarexApp.Me.Server.LoginForNotifications(CancellationToken.None);

			// Unsubscribes from auto-login and menu events before navigating, so this instance no
			// longer reacts to them.
			SetEvents(false);
			await BradarexApp.Me.ShowCalendarPage();

			return true;
		}

		private async Task forgotPassword() {
			await Execute(() => BradarexApp.Me.Server.OpenBradarexWebsite(Net.Server.WebsitePages.ForgotPassword));
		}

		private async Task register() {
			await Execute(() => DownloadFormWithPopup(Strings.loading_register_form, FormType.Registration));
		}

		#endregion

	}

}
