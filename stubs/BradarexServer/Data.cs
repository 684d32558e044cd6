// Stands in for the website's requests.php: its accounts, levels, tests, banner and forms, and the answer to each action.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace BradarexServer
{
	/// <summary>
	/// The data file's tree, kept in memory and changed by the requests. Fields and XML names are those of the
	/// app's Net/Requests and Net/Responses (BradarexXml).
	/// </summary>
	public class Data
	{
		private const string DATE_FORMAT = "yyyy-MM-dd";

		// Error ids: the app shows Strings error_<id>.
		private const int ERROR_UNKNOWN = 1;
		private const int ERROR_LOGIN = 2;
		private const int ERROR_NO_USER = 3;
		private const int ERROR_UNKNOWN_LEVEL = 4;
		private const int ERROR_NO_TEST = 5;
		private const int ERROR_EMAIL_TAKEN = 6;
		private const int ERROR_FIELD_MISSING = 7;
		private const int ERROR_WRONG_PASSWORD = 10;
		private const int ERROR_UNKNOWN_FORM = 11;
		private const int ERROR_UNKNOWN_SETTING = 13;

		// Message ids: the app shows Strings message_<id>.
		private const int MESSAGE_REGISTERED = 1;
		private const int MESSAGE_NICKNAME_CHANGED = 2;
		private const int MESSAGE_PASSWORD_CHANGED = 3;
		private const int MESSAGE_LEVEL_CHANGED = 4;
		private const int MESSAGE_NOTIFICATIONS_ON = 5;
		private const int MESSAGE_NOTIFICATIONS_OFF = 6;
		private const int MESSAGE_EMAILS_ON = 7;
		private const int MESSAGE_EMAILS_OFF = 8;
		private const int MESSAGE_SETTING_SAVED = 9;
		private const int MESSAGE_DEVICE_REGISTERED = 10;
		private const int MESSAGE_DEVICE_REMOVED = 12;

		// The subactions of notificationSetting and the account attribute each one sets.
		private static readonly Dictionary<string, string> notificationSettings = new Dictionary<string, string>
		{
			{ "sound", "notificationSound" },
			{ "vibration", "notificationVibration" },
			{ "light", "notificationLight" }
		};

		private readonly XElement settings;
		private readonly XElement banner;
		private readonly XElement accounts;
		private readonly XElement tests;
		private readonly XElement forms;
		private readonly Random random = new Random();
		private readonly DateTime started = DateTime.Now;

		private Dictionary<string, string> fields;

		/// <summary>
		/// The action the site refuses (--refuse): each request of it is answered with an error.
		/// </summary>
		private readonly string refused;

		/// <summary>
		/// Reads the data file and turns each day offset into the date it stands for; with hasGroups (--groups) the
		/// settings say the site has groups.
		/// </summary>
		public Data(string path, bool hasGroups = false, string refused = null)
		{
			this.refused = refused;
			var root = XDocument.Load(path).Root;
			foreach (var element in root.Descendants().Where(x => x.Attribute("day") != null).ToList())
			{
				element.SetAttributeValue("date", DateTime.Today.AddDays((int)element.Attribute("day")).ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
				element.SetAttributeValue("day", null);
			}

			settings = root.Element("settings");
			banner = root.Element("banner");
			accounts = root.Element("accounts");
			tests = root.Element("tests");
			forms = root.Element("forms");
			if (hasGroups)
			{
				settings.SetAttributeValue("hasGroups", "1");
			}
		}

		public XElement Answer(Dictionary<string, string> requestFields)
		{
			fields = requestFields;
			try
			{
				if (field("action") == refused)
				{
					throw new Failure(ERROR_UNKNOWN);
				}

				switch (field("action"))
				{
					case "serverSettings": return new XElement(settings);
					case "login": return login();
					case "calendar": return calendar();
					case "test": return getTest();
					case "grade": return grade();
					case "banner": return getBanner();
					case "changeLevel": return changeLevel();
					case "getForm": return new XElement(form().Elements().First());
					case "submitForm": return submitForm();
					case "loginForNotifications": return loginForNotifications();
					case "logoutForNotifications": return logoutForNotifications();
					case "enableNotifications": return setFlag("getNotification", true, MESSAGE_NOTIFICATIONS_ON);
					case "disableNotifications": return setFlag("getNotification", false, MESSAGE_NOTIFICATIONS_OFF);
					case "notificationSetting": return notificationSetting();
					case "enableEmails": return setFlag("getEmail", true, MESSAGE_EMAILS_ON);
					case "disableEmails": return setFlag("getEmail", false, MESSAGE_EMAILS_OFF);
					default: throw new Failure(ERROR_UNKNOWN);
				}
			}
			catch (Failure failure)
			{
				return new XElement("error",
					new XAttribute("id", failure.ID),
					failure.ExtraValue == null ? null : new XAttribute("extraValue", failure.ExtraValue));
			}
		}

		private XElement login()
		{
			var account = accounts.Elements("account").FirstOrDefault(x => string.Equals((string)x.Attribute("email"), field("email"), StringComparison.OrdinalIgnoreCase));
			if (account == null || (string)account.Attribute("password") != field("passwd2"))
			{
				throw new Failure(ERROR_LOGIN);
			}

			return new XElement("login",
				new XAttribute("id", (string)account.Attribute("id")),
				new XAttribute("userName", base64((string)account.Attribute("nickname"))),
				new XAttribute("chk", (string)account.Attribute("checksum")),
				new XAttribute("level", (string)account.Attribute("level")),
				new XAttribute("getEmail", (string)account.Attribute("getEmail")),
				new XAttribute("getNotification", (string)account.Attribute("getNotification")),
				new XAttribute("notificationSound", (string)account.Attribute("notificationSound")));
		}

		/// <summary>
		/// The tests of the level up to today, each marked done when this user has graded it.
		/// </summary>
		private XElement calendar()
		{
			var account = user();
			var level = checkLevel(field("level"));
			var today = DateTime.Today.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);

			return new XElement("calendar",
				new XAttribute("level", level),
				tests.Elements("test")
					.Where(x => (string)x.Attribute("level") == level && string.CompareOrdinal((string)x.Attribute("date"), today) <= 0 && isOut(x))
					.Select(x => new XElement("testdate",
						new XAttribute("date", (string)x.Attribute("date")),
						new XAttribute("done", done(account, level, (string)x.Attribute("date")) != null ? "1" : "0"))));
		}

		private XElement getTest()
		{
			user();
			var test = findTest();

			return new XElement("test",
				new XAttribute("date", (string)test.Attribute("date")),
				new XAttribute("level", (string)test.Attribute("level")),
				test.Elements("question").Select(question => new XElement("question",
					new XAttribute("nr", (string)question.Attribute("nr")),
					new XAttribute("open", (string)question.Attribute("open")),
					new XAttribute("txt", base64((string)question.Attribute("txt"))),
					question.Elements("option").Select(option => new XElement("option",
						new XAttribute("id", (string)option.Attribute("id")),
						new XAttribute("txt", base64((string)option.Attribute("txt"))))))));
		}

		/// <summary>
		/// Compares each given answer (field answer{nr}) with the correct one, records the test as done by the user
		/// with the number of correct answers, and sends the correct answers with their explanations and links.
		/// </summary>
		private XElement grade()
		{
			var account = user();
			var test = findTest();

			int correctCount = test.Elements("question").Count(question =>
			{
				var given = (field("answer" + (string)question.Attribute("nr")) ?? string.Empty).Trim();
				return string.Equals(given, ((string)question.Attribute("correct")).Trim(), StringComparison.OrdinalIgnoreCase);
			});

			var date = (string)test.Attribute("date");
			var level = (string)test.Attribute("level");
			done(account, level, date)?.Remove();
			account.Add(new XElement("done", new XAttribute("level", level), new XAttribute("date", date), new XAttribute("correct", correctCount)));

			return new XElement("answers",
				test.Elements("question").Select(question => new XElement("answer",
					new XAttribute("question", (string)question.Attribute("nr")),
					new XAttribute("correct", (string)question.Attribute("correct")),
					new XAttribute("txt", base64((string)question.Attribute("explanation"))),
					question.Attribute("moreTxt") == null ? null : new[]
					{
						new XAttribute("moreId", (string)question.Attribute("moreId")),
						new XAttribute("moreTxt", base64((string)question.Attribute("moreTxt")))
					},
					question.Elements("seeAlso").Select(link => new XElement("seeAlso",
						new XAttribute("url", base64((string)link.Attribute("url"))),
						new XAttribute("txt", base64((string)link.Attribute("txt"))))))));
		}

		private XElement getBanner()
		{
			return new XElement("banner",
				new XAttribute("url", base64((string)banner.Attribute("url"))),
				new XAttribute("img", base64((string)banner.Attribute("img"))),
				new XAttribute("imgRaw", (string)banner.Attribute("imgRaw")));
		}

		private XElement changeLevel()
		{
			var account = user();
			var level = checkLevel(field("level"));
			account.SetAttributeValue("level", level);
			return message(MESSAGE_LEVEL_CHANGED, level);
		}

		/// <summary>
		/// The values arrive as value[fieldId]; the field ids are those of the forms in the data file.
		/// </summary>
		private XElement submitForm()
		{
			switch (form().Name.LocalName)
			{
				case "Registration":
					var email = required(2);
					if (accounts.Elements("account").Any(x => string.Equals((string)x.Attribute("email"), email, StringComparison.OrdinalIgnoreCase)))
					{
						throw new Failure(ERROR_EMAIL_TAKEN, email);
					}

					accounts.Add(new XElement("account",
						new XAttribute("id", accounts.Elements("account").Select(x => (int)x.Attribute("id")).DefaultIfEmpty(0).Max() + 1),
						new XAttribute("email", email),
						new XAttribute("password", required(3)),
						new XAttribute("nickname", required(1)),
						new XAttribute("level", checkLevel(required(5))),
						new XAttribute("checksum", random.Next(10000, 100000)),
						new XAttribute("getEmail", formValue(6) == "1" ? "1" : "0"),
						new XAttribute("getNotification", "1"),
						new XAttribute("notificationSound", "1"),
						new XAttribute("notificationVibration", "1"),
						new XAttribute("notificationLight", "1")));
					return message(MESSAGE_REGISTERED, email);

				case "ChangeNickname":
					var nicknameAccount = user();
					var nickname = required(1);
					nicknameAccount.SetAttributeValue("nickname", nickname);
					return message(MESSAGE_NICKNAME_CHANGED, nickname);

				case "ChangePassword":
					var passwordAccount = user();
					if (required(1) != (string)passwordAccount.Attribute("password"))
					{
						throw new Failure(ERROR_WRONG_PASSWORD);
					}

					var password = required(2);
					passwordAccount.SetAttributeValue("password", password);
					return message(MESSAGE_PASSWORD_CHANGED, password);

				default:
					throw new Failure(ERROR_UNKNOWN_FORM, field("form"));
			}
		}

		/// <summary>
		/// Keeps the phone's notification token, by its Firebase device id, with the user.
		/// </summary>
		private XElement loginForNotifications()
		{
			var account = user();
			device(account)?.Remove();
			account.Add(new XElement("device",
				new XAttribute("id", field("deviceId") ?? string.Empty),
				new XAttribute("token", field("notificationToken") ?? string.Empty),
				new XAttribute("model", field("deviceModel") ?? string.Empty),
				new XAttribute("oem", field("deviceOEM") ?? string.Empty),
				new XAttribute("os", field("deviceOSVersion") ?? string.Empty)));
			return message(MESSAGE_DEVICE_REGISTERED);
		}

		private XElement logoutForNotifications()
		{
			device(user())?.Remove();
			return message(MESSAGE_DEVICE_REMOVED);
		}

		private XElement notificationSetting()
		{
			var account = user();
			var subaction = field("subaction") ?? string.Empty;
			if (!notificationSettings.TryGetValue(subaction, out var attribute))
			{
				throw new Failure(ERROR_UNKNOWN_SETTING, subaction);
			}

			account.SetAttributeValue(attribute, field("value") == "1" ? "1" : "0");
			return message(MESSAGE_SETTING_SAVED, subaction);
		}

		private XElement setFlag(string attribute, bool value, int messageID)
		{
			user().SetAttributeValue(attribute, value ? "1" : "0");
			return message(messageID);
		}

		private string field(string name)
		{
			return fields.TryGetValue(name, out var value) ? value : null;
		}

		private string formValue(int fieldID)
		{
			return field("value[" + fieldID + "]");
		}

		private string required(int fieldID)
		{
			var value = formValue(fieldID);
			if (string.IsNullOrWhiteSpace(value))
			{
				throw new Failure(ERROR_FIELD_MISSING, fieldID.ToString());
			}

			return value.Trim();
		}

		/// <summary>
		/// The account of the field userId.
		/// </summary>
		private XElement user()
		{
			return accounts.Elements("account").FirstOrDefault(x => (string)x.Attribute("id") == field("userId"))
				?? throw new Failure(ERROR_NO_USER);
		}

		private string checkLevel(string number)
		{
			if (!settings.Elements("level").Any(x => (string)x.Attribute("id") == number))
			{
				throw new Failure(ERROR_UNKNOWN_LEVEL, number);
			}

			return number;
		}

		/// <summary>
		/// The test of the fields level and date.
		/// </summary>
		private XElement findTest()
		{
			return tests.Elements("test").FirstOrDefault(x => (string)x.Attribute("level") == field("level") && (string)x.Attribute("date") == field("date") && isOut(x))
				?? throw new Failure(ERROR_NO_TEST, field("date"));
		}

		/// <summary>
		/// A test with a delay comes out that many seconds after the server started.
		/// </summary>
		private bool isOut(XElement test)
		{
			return test.Attribute("delay") == null || (DateTime.Now - started).TotalSeconds >= (int)test.Attribute("delay");
		}

		/// <summary>
		/// The form named by the field form (a FormType name).
		/// </summary>
		private XElement form()
		{
			return forms.Elements().FirstOrDefault(x => x.Name.LocalName == field("form")) ?? throw new Failure(ERROR_UNKNOWN_FORM, field("form"));
		}

		private static XElement done(XElement account, string level, string date)
		{
			return account.Elements("done").FirstOrDefault(x => (string)x.Attribute("level") == level && (string)x.Attribute("date") == date);
		}

		private XElement device(XElement account)
		{
			return account.Elements("device").FirstOrDefault(x => (string)x.Attribute("id") == (field("deviceId") ?? string.Empty));
		}

		private static XElement message(int id, string extraValue = null)
		{
			return new XElement("message",
				new XAttribute("id", id),
				extraValue == null ? null : new XAttribute("extraValue", extraValue));
		}

		private static string base64(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
		}

		private class Failure : Exception
		{
			public int ID { get; }
			public string ExtraValue { get; }

			public Failure(int id, string extraValue = null)
			{
				ID = id;
				ExtraValue = extraValue;
			}
		}
	}
}
