/*
 * Talks to the Bradarex server and website. Each request method builds a Request, adds any device
 * or notification data it needs and passes it to Execute. Execute posts the request through the
 * shared HttpClient and parses the reply into a Response subclass, so callers check HasError
 * instead of catching exceptions; only a cancellation the caller asked for is thrown. The website
 * methods build a query string holding the app version and, when a user is stored, an auto-login
 * key, then open it in the system browser.
 */
using CalroLio.Bradarex.Library.Cryptography;
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Helpers;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Models.Messages;
using CalroLio.Bradarex.Library.Net.Requests;
using CalroLio.Bradarex.Library.Net.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Net
{
	public partial class Server
	{
		private const string WEBSITE_BASE = "xml_orange";
		private const string REQUESTS = "requests.php";
		private const string MD5_SALT = "SALT_PLACEHOLDER";
		private const string MD5_SALT_WEBSITE = "WEBSITE_SALT_PLACEHOLDER";
		private const int CHECKSUM_CONSTANT = 54321;

		private const int REQUEST_TIMEOUT_SECONDS = 30;

		/// <summary>
		/// One client serves every request from every Server instance. When its 30-second timeout
		/// expires, the result is a cancellation that the caller did not request, which Execute
		/// reports as an unknown error.
		/// </summary>
		private static readonly HttpClient client = new HttpClient
		{
			Timeout = TimeSpan.FromSeconds(REQUEST_TIMEOUT_SECONDS)
		};

		public class HTTPMethod
		{
			public const string GET = "GET";
			public const string POST = "POST";
		}

		/// <summary>
		/// Query keys for website links: pag carries a WebsitePages number, dat carries a date in
		/// DATE_FORMAT, and key carries the auto-login hash.
		/// </summary>
		public class Params
		{
			public const string Page = "pag";
			public const string UserID = "user";
			public const string Date = "dat";
			public const string Checksum = "key";

			public const string AppVersion = "appversion";
			public const string AppOS = "appos";
		}

		/// <summary>
		/// The integer pages go through OpenBradarexWebsite(int) as the pag value; the string
		/// entries are paths that the string overload appends to Host.
		/// </summary>
		public class WebsitePages
		{
			public const int Score = 69;
			public const int ForgotPassword = 10;
			public const int Groups = 13;
			public const int TermsAndConditions = 189;
			public const int Contact = 34;
			public const string Share = "/website/share.php?nr=";

			public const string Unsubscribe = "/unsubscribe.php";
		}

		internal const string DATE_FORMAT = "yyyy-MM-dd";

		public string Host { get; private set; }
		public string AppVersionFolder { get; private set; }

		/// <summary>
		/// Example: host H with app version folder 2.5 gives H/xml_orange/2.5/requests.php.
		/// </summary>
		private string requestUrl => this.Host + "/" + WEBSITE_BASE + "/" + this.AppVersionFolder + "/" + REQUESTS;

		public Server(string host, string appVersion)
		{
			this.Host = host;

			// Keeps only the first two version parts, so "2.5.1" gives the folder "2.5". A version
			// with fewer than two non-empty parts makes split[1] throw, so the constructor needs
			// at least major.minor.
			var split = appVersion.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);
			this.AppVersionFolder = split[0] + "." + split[1];
		}

		internal async Task<ServerSettingsResponse> GetServerSettings(CancellationToken token = default)
		{
			var request = new ServerSettingsRequest();
			return await Execute<ServerSettingsRequest, ServerSettingsResponse, 
				ServerSettings>(request, token);
		}

		internal async Task<LoginResponse> Login(User user, CancellationToken token)
		{
			var request = new LoginRequest(user);

			// The device ID has to be appended before Execute, because Execute is where the
			// request becomes form content.
			await request.AppendFirebaseDeviceID();

			var response = await Execute<LoginRequest, LoginResponse, User>(request, token);

			// LoginResponse does not fill the email or password hash, so they are copied from the
			// submitted user; on an error Model is null and is left alone.
			if (!response.HasError)
			{
				response.Model.EmailAddress = user.EmailAddress;
				response.Model.PasswordHashed = user.PasswordHashed;
			}

			return response;
		}

		internal Task<CalendarResponse> GetCalendar(int level, CancellationToken token = default)
		{
			var request = new CalendarRequest(level);
			return Execute<CalendarRequest, CalendarResponse, Calendar>(request, token);
		}

		internal Task<TestResponse> GetTest(Test test, CancellationToken token = default)
		{
			var request = new GetTestRequest(test);
			return this.Execute<TestRequest, TestResponse, Test>(request, token);
		}

		internal Task<GradeResponse> GradeTest(Test test, CancellationToken token)
		{
			var request = new GradeTestRequest(test);
			return this.Execute<GradeTestRequest, GradeResponse, Answers>(request, token);
		}

		internal Task<BannerResponse> GetBanner(CancellationToken token)
		{
			var request = new BannerRequest();
			return this.Execute<BannerRequest, BannerResponse, Banner>(request, token);
		}

		internal Task<MessageResponse> ChangeLevel(int newLevel, CancellationToken token)
		{
			var request = new ChangeLevelRequest(newLevel);
			return this.Execute<ChangeLevelRequest, MessageResponse, Models.Messages.Message>(request, token);
		}

		internal async Task<FormResponse> GetForm(FormType formType, CancellationToken token)
		{
			var request = FormRequest.Get(formType);
			var response = await Execute<FormRequest, FormResponse, Form>(request, token);

			if (!response.HasError)
			{
				// Type is taken from the argument and replaces whatever the deserialized form
				// held.
				response.Model.Type = formType;
			}

			return response;
		}

		internal async Task<MessageResponse> SubmitForm(FormType formType, Dictionary<int, string> model, CancellationToken token)
		{
			var user = await BradarexApp.Me.Database.GetUser();
			var request = FormRequest.Submit(user, formType, model);
			return await this.Execute<FormRequest, MessageResponse, Models.Messages.Message>(request, token);
		}

		/// <summary>
		/// Shared path for notification requests. It always appends the device ID, appends the push
		/// token only when asked and can run the platform permission check before posting. Login
		/// uses both the token and the check, enabling uses only the check, and logout and
		/// disabling use neither.
		/// </summary>
		private async Task<MessageResponse> SendNotificationRelatedRequest<TRequestType>(CancellationToken token, bool appendToken, bool checkPermission)
			where TRequestType : NotificationRequest, new()
		{
			var request = new TRequestType();
			await request.AppendFirebaseDeviceID();

			if (appendToken)
			{
				await request.AppendFirebaseToken();
			}

			if (checkPermission)
			{
				// Runs before the request is sent, through the IClearNotifications implementation
				// that Xamarin.Forms' DependencyService returns.
				DependencyService.Get<IClearNotifications>().CheckNotificationPermission();
			}

			return await this.Execute<TRequestType, MessageResponse, Models.Messages.Message>(request, token);
		}

		/// <summary>
		/// The MessageResponse is discarded, so the caller never sees a server error from this
		/// call.
		/// </summary>
		internal async Task LoginForNotifications(CancellationToken token = default)
		{
			await SendNotificationRelatedRequest<LoginForNotificationsRequest>(token, true, true);
		}

		internal async Task LogoutForNotifications(CancellationToken token = default)
		{
			await SendNotificationRelatedRequest<LogoutForNotificationsRequest>(token, false, false);
		}

		internal Task<MessageResponse> EnableOrDisableNotifications(bool newValue, CancellationToken token)
		{
			if (newValue)
			{
				return SendNotificationRelatedRequest<EnableNotificationsRequest>(token, false, true);
			}
			else
			{
				return SendNotificationRelatedRequest<DisableNotificationsRequest>(token, false, false);
			}
		}

		/// <summary>
		/// The three wrappers below pass the subaction strings "sound", "vibration" and "light";
		/// each of these requests also carries the device ID.
		/// </summary>
		private async Task<MessageResponse> changeNotificationSetting(string subaction, bool newValue, CancellationToken token)
		{
			var request = new NotificationSettingRequest(subaction, newValue);
			await request.AppendFirebaseDeviceID();
			return await Execute<NotificationSettingRequest, MessageResponse, Models.Messages.Message>(request, token);
		}

		internal Task<MessageResponse> ChangeNotificationSoundSetting(bool newValue, CancellationToken token)
		{
			return changeNotificationSetting("sound", newValue, token);
		}

		internal Task<MessageResponse> ChangeNotificationVibrationSetting(bool newValue, CancellationToken token)
		{
			return changeNotificationSetting("vibration", newValue, token);
		}

		internal Task<MessageResponse> ChangeNotificationLightSetting(bool newValue, CancellationToken token)
		{
			return changeNotificationSetting("light", newValue, token);
		}

		/// <summary>
		/// Email requests carry no device ID or token; the chosen subclass alone decides whether
		/// emails are enabled or disabled.
		/// </summary>
		internal Task<MessageResponse> EnableOrDisableEmails(bool newValue, CancellationToken token)
		{
			EmailRequest request;

			if (newValue)
			{
				request = new EnableEmailsRequest();
			}
			else
			{
				request = new DisableEmailsRequest();
			}

			return this.Execute<EmailRequest, MessageResponse, Models.Messages.Message>(request, token);
		}
		/// <summary>
		/// Posts the form-encoded request and maps every outcome to a TResponse. Any parse failure,
		/// including malformed XML, gives Error.Unknown, and so does a cancellation the caller did
		/// not ask for, such as the client timeout. Any other failure while sending or reading
		/// gives Error.NoConnection, and a cancellation through token is rethrown.
		/// </summary>
		private async Task<TResponse> Execute<TRequest, TResponse, TModel>(TRequest request, CancellationToken token)
			where TRequest : Request
			where TResponse : Response<TModel>, new()
			where TModel : Model, new()
		{
			var content = request.AsFormUrlEncodedContent();
			string responseContent = null;
			try
			{
				using (var httpResponse = await client.PostAsync(requestUrl, content, token))
				{
					// The body is read whatever the HTTP status is, so a non-success reply still
					// goes to Parse.
					responseContent = await httpResponse.Content.ReadAsStringAsync();
				}

				try
				{
					return Response<TModel>.Parse<TResponse>(responseContent);
				}
				catch (Exception)
				{
					var unknown = new TResponse();
					unknown.Error = Error.Unknown();
					return unknown;
				}
			}
			catch (OperationCanceledException)
			{
				if (token.IsCancellationRequested)
					throw;

				var unknown = new TResponse();
				unknown.Error = Error.Unknown();
				return unknown;
			}
			catch (Exception)
			{
				var error = new TResponse();
				error.Error = Error.NoConnection();
				return error;
			}
		}

		/// <summary>
		/// Appends MD5_SALT to the password, hashes the result with MD5 and lower-cases it, so the
		/// same password always gives the same string.
		/// </summary>
		public static string HashPassword(string password)
		{
			return MD5.GetHashString(password + MD5_SALT).ToLowerInvariant();
		}

		/// <summary>
		/// Always returns appversion and appos, each URI-escaped. When a user is stored, it also
		/// adds dat (only if a date is given), user and key.
		/// </summary>
		private async Task<Dictionary<string, string>> openBradarexWebsite_getAutoLoginAndVersionArguments(DateTime? date = null)
		{
			var parameters = new Dictionary<string, string>
			{
				{ Params.AppVersion, Uri.EscapeUriString(BradarexApp.Me.DeviceInfo.AppVersion.Name) },
				{ Params.AppOS, Uri.EscapeUriString(BradarexApp.Me.DeviceInfo.Platform + " - " + BradarexApp.Me.DeviceInfo.OSVersion) }
			};

			var user = await BradarexApp.Me.Database.GetUser();

			if (user != null)
			{
				var dateStr = string.Empty;
				if (date.HasValue)
				{
					dateStr = date.Value.ToString(DATE_FORMAT);
					parameters.Add(Params.Date, dateStr);
				}

				// The key hashes the lower-cased email, the website salt, the date string (empty
				// when no date is given) and the checksum plus CHECKSUM_CONSTANT as a decimal
				// number; for example, checksum 100 appends "54421". The date string is the same
				// one sent as dat, so the key matches the dat value sent with it.
				var key = MD5.GetHashString(string.Format(
					"{0}{1}{2}{3}",
					user.EmailAddress.ToLowerInvariant(),
					MD5_SALT_WEBSITE,
					dateStr,
					user.Checksum + CHECKSUM_CONSTANT))
					.ToLowerInvariant();

				parameters.Add(Params.UserID, user.UserID.ToString());
				parameters.Add(Params.Checksum, key);
			}

			return parameters;
		}

		public async Task OpenBradarexWebsite(int pageID, DateTime? date = null)
		{
			var parameters = new Dictionary<string, string>
			{
				{ Params.Page, pageID.ToString() },
			};

			foreach (var parameter in await openBradarexWebsite_getAutoLoginAndVersionArguments(date))
			{
				parameters.Add(parameter.Key, parameter.Value);
			}

			// The values are joined as they are, with no further escaping; only the version and OS
			// values were escaped by the helper.
			var url = this.Host + "?" +
				string.Join("&", parameters.Select(x => x.Key + "=" + x.Value));

			await OpenWebsite(url);
		}

		public async Task OpenBradarexWebsite(string pageName, DateTime? date = null)
		{
			var parameters = await openBradarexWebsite_getAutoLoginAndVersionArguments(date);

			// pageName goes straight after Host, so it needs to start with a slash, as the
			// WebsitePages paths do.
			var url = this.Host + pageName + "?" +
				string.Join("&", parameters.Select(x => x.Key + "=" + x.Value));

			await OpenWebsite(url);
		}

		private BrowserLaunchOptions _browserOptions;
		/// <summary>
		/// Built on first use from the app's colorMain and colorButtonText resources and cached
		/// afterwards, so later changes to those resources do not reach the browser.
		/// </summary>
		private BrowserLaunchOptions browserOptions
		{
			get
			{
				if (_browserOptions == null)
				{
					var toolbarColor = BradarexApp.Me.GetResource<Color>("colorMain").ToSystemColor();
					var controlColor = BradarexApp.Me.GetResource<Color>("colorButtonText").ToSystemColor();

					_browserOptions = new BrowserLaunchOptions
					{
						LaunchMode = BrowserLaunchMode.SystemPreferred,
						TitleMode = BrowserTitleMode.Hide,
						PreferredToolbarColor = toolbarColor,
						PreferredControlColor = controlColor
					};
				}

				return _browserOptions;
			}
		}
		public Task OpenWebsite(string url)
			=> Browser.OpenAsync(url, browserOptions);
	}
}
