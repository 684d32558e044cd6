/*
 * Runs end-to-end account scenarios: each test starts a local Website and a Phone, hands Phone.Run
 * a list of text commands (type, tap, answer, swipe, menu, wait, token), and checks the printed
 * screens and the website's request log. The output separates each command's screen with "\n> ",
 * and after() picks one screen by the command it starts with. Several Run calls on the same Phone
 * carry the stored account from one call to the next, which the stay-logged-in, log-out and token
 * tests rely on. AccountLibraryTests instead drives the library's shared app object directly and
 * reads back what it stored.
 */
using System.Linq;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Responses;
using Xunit;

namespace Bradarex.Tests
{
    /// <summary>
    /// The account jobs: log in, stay logged in, forgot password, register, log out, notification token.
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// The full login as a command list: the last two steps move the tips carousel to its
        /// fourth and last item and close it with OK, which CalendarTests shows is enabled only
        /// there. Tests take or skip parts of it with Take and Skip.
        /// </summary>
        static readonly string[] login = { "type entry_email demo@example.com", "type entry_password demo", "tap button_login", "answer Allow", "swipe 3", "tap OK" };

        /// <summary>
        /// What the phone showed after the first (or last) time it was given the command.
        /// </summary>
        static string after(string output, string command, bool last = false)
        {
            var screens = output.Split("\n> ").Where(x => x.StartsWith(command));
            return last ? screens.Last() : screens.First();
        }

        [Fact]
        public void LoggingInShowsTheCalendarAndTheAccountInTheMenu()
        {
            using var website = new Website();
            using var phone = new Phone();
            // The wrong password is typed while the email is still empty, then the email, then a
            // failing login whose alert is closed; login.Skip(1) then types the right password
            // over it and finishes the login before the menu is opened.
            string output = phone.Run(website, ["type entry_password wrong", "type entry_email demo@example.com", "tap button_login", "answer OK", .. login.Skip(1), "menu"]);

            // With only a password the login button shows as disabled; once the email is also
            // filled it no longer does.
            Assert.Matches("button_login .*disabled", after(output, "type entry_password wrong"));
            Assert.DoesNotMatch("button_login .*disabled", after(output, "type entry_email"));
            Assert.Contains("[alert] Error\n  An error occurred (error 2).", after(output, "tap button_login"));
            // After the error alert the email entry keeps its text, so the failed login does not
            // clear the form.
            Assert.Contains("OGEntry entry_email \"demo@example.com\"", after(output, "answer OK"));
            Assert.Contains("(Calendar) ===", after(output, "tap OK"));
            // The menu shows the account's nickname above its email.
            Assert.Contains("Label \"Demo\"\n  Label \"demo@example.com\"", after(output, "menu"));
            // A successful login also registers the device for notifications, which the website
            // answers with message 10.
            Assert.Contains("[server] loginForNotifications -> message id=\"10\"", website.Log);
        }

        [Fact]
        public void TheStoredAccountLogsInByItselfUnlessAMenuItemIsTappedMeanwhile()
        {
            // The website answers serverSettings at once and login five seconds late, so the menu tap cancels the login request itself.
            using var website = new Website("--slow login");
            using var phone = new Phone();
            // Types the account and logs in, waits out the five-second login answer, then passes
            // the tips, so this run leaves the account stored.
            phone.Run(website, [.. login.Take(3), "wait 5500", .. login.Skip(3)]);

            // A new Run on the same phone logs the stored account in without any typing; 5500 ms
            // lets the slow login answer arrive.
            Assert.Contains("=== Level A1 (Calendar) ===", phone.Run(website, "wait 5500"));

            // Only 500 ms into the automatic login the menu is opened and About tapped, then the
            // wait goes past the moment the login would have answered.
            string output = phone.Run(website, "wait 500", "menu", "tap About", "wait 5500", "back");
            // The screen before the menu command still shows the spinner, so the login was in
            // flight when the menu was opened; IndexOf must find "> menu" or Substring throws.
            Assert.Contains("ActivityIndicator activity_indicator running", output.Substring(0, output.IndexOf("> menu")));
            // Going back lands on the login page with the email filled in, not on the calendar, so
            // the interrupted login never took effect.
            Assert.Contains("OGEntry entry_email \"demo@example.com\"", after(output, "back"));
        }

        [Fact]
        public void ForgotPasswordOpensTheWebsitesPageWithTheAppVersionAndOS()
        {
            using var website = new Website();
            using var phone = new Phone();
            string output = phone.Run(website, "tap link_forgotpassword");

            // The link is the website's host with pag=10 and the app's version and OS; the spaces
            // in "Android - 13" are escaped as %20.
            Assert.Contains("[browser] " + website.Host + "?pag=10&appversion=1.0&appos=Android%20-%2013", output);
        }

        [Fact]
        public void RegisteringCreatesAnAccountThatThenLogsIn()
        {
            using var website = new Website();
            using var phone = new Phone();
            // The first REGISTER is tapped on an empty form to trigger validation; the form is
            // then filled, the terms switch turned on and REGISTER tapped again; after the
            // server's message the new account logs in like the demo one.
            string output = phone.Run(website, "tap link_register", "tap REGISTER", "answer OK",
                "type Nickname Nuevo", "type E-mail address nuevo@example.com", "type Password secreto", "type Repeat password secreto",
                "pick Picker 2", "type Age 30", "type Editor Por el sol.", "toggle I accept the terms and conditions.", "tap REGISTER", "answer OK",
                "type entry_email nuevo@example.com", "type entry_password secreto", "tap button_login", "answer Allow", "swipe 3", "tap OK");

            // (?s) lets .* cross line ends, so the pattern only checks the order of the empty
            // fields down to the two switches, both off.
            Assert.Matches("(?s)Entry \"\" placeholder \"Nickname\".*Entry \"\" placeholder \"E-mail address\".*Entry \"\" placeholder \"Password\".*"
                + "Picker .*Entry \"\" placeholder \"Age\".*Editor \"\".*Switch off.*Switch off", after(output, "tap link_register"));
            Assert.Contains("Fill in a nickname.", after(output, "tap REGISTER"));
            // last: true picks the second REGISTER screen, the one after the filled form.
            Assert.Contains("The server sent message 1.", after(output, "tap REGISTER", last: true));
            // Closing the server's message returns to the login page at once.
            Assert.StartsWith("answer OK\n=== Login ===", after(output, "answer OK", last: true));
            // The website's log shows the form was sent and answered with message 1 and the new
            // email as extra value.
            Assert.Contains("[server] submitForm -> message id=\"1\" extraValue=\"nuevo@example.com\"", website.Log);
            // The new account's calendar is level A2, not the demo account's A1.
            Assert.Contains("=== Level A2 (Calendar) ===", after(output, "tap OK"));
        }

        [Fact]
        public void LoggingOutAsksFirstAndThenForgetsTheAccount()
        {
            using var website = new Website();
            using var phone = new Phone();
            // The first logout is declined with No and the second confirmed with Yes, so only one
            // should reach the server.
            string output = phone.Run(website, [.. login, "menu", "tap Log out", "answer No", "menu", "tap Log out", "answer Yes"]);

            Assert.Contains("[alert] Log out\n  Do you want to log out?\n  [Yes] [No]", after(output, "tap Log out"));
            Assert.Contains("(Calendar) ===", after(output, "answer No"));
            Assert.Contains("OGEntry entry_email \"\"", after(output, "answer Yes"));
            // Assert.Single over the log lines proves the declined attempt sent no
            // logoutForNotifications.
            Assert.Single(website.Log.Split('\n'), x => x.Contains("[server] logoutForNotifications -> message id=\"12\""));

            // A further Run with no commands no longer reaches a calendar, so the stored account
            // was removed.
            Assert.DoesNotContain("(Calendar)", phone.Run(website));
        }

        [Fact]
        public void ANewTokenLogsTheStoredAccountInForNotificationsWithIt()
        {
            using var website = new Website();
            using var phone = new Phone();
            // A token arriving before any login sends nothing, since no account is stored.
            phone.Run(website, "token");
            Assert.DoesNotContain("loginForNotifications", website.Log);

            // After a login, which registers with the first token, a new token registers again.
            phone.Run(website, [.. login, "token"]);
            // Each notification login line is cut from notificationToken= onward and duplicates
            // are dropped; two distinct values mean the second registration used a different
            // token.
            var tokens = website.Log.Split('\n').Where(x => x.Contains("[server] loginForNotifications -> message id=\"10\" deviceId="))
                .Select(x => x.Substring(x.IndexOf("notificationToken="))).Distinct();
            Assert.Equal(2, tokens.Count());
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one after another, so classes in "Library" never use
    /// LibraryApp.Me and its database at the same time.
    /// </summary>
    [Collection("Library")]
    public class AccountLibraryTests
    {
        [Fact]
        public async Task ServerSettingsAreKeptInTheDatabaseWithTheirLevels()
        {
            BradarexApp app = LibraryApp.Me;
            // The XML is parsed as a server answer would be; Model is the ServerSettings with
            // levels 1 and 2.
            ServerSettings settings = Response<ServerSettings>.Parse<ServerSettingsResponse>("<settings hasGroups=\"0\"><level id=\"1\" shortName=\"A1\" mediumName=\"Niveau 1\" longName=\"Beginners\"/><level id=\"2\" shortName=\"A2\" mediumName=\"Niveau 2\" longName=\"Gevorderd\"/></settings>").Model;

            await app.StoreServerSettings(settings);
            // A fresh Database reads the settings back from storage rather than from the app's own
            // objects.
            ServerSettings stored = await new Database().GetServerSettings();

            // Levels are ordered by number first, so only their content is checked, not the stored
            // order.
            Assert.Equal("1 A1 Niveau 1 Beginners, 2 A2 Niveau 2 Gevorderd", string.Join(", ", stored.Levels.OrderBy(x => x.Number).Select(x => $"{x.Number} {x.ShortName} {x.MediumName} {x.LongName}")));

            // Settings that come later with fewer levels keep only those.
            await app.StoreServerSettings(Response<ServerSettings>.Parse<ServerSettingsResponse>("<settings hasGroups=\"0\"><level id=\"2\" shortName=\"A2\" mediumName=\"Niveau 2\" longName=\"Gevorderd\"/></settings>").Model);
            // Level 1 is gone after the second store, so storing replaces the levels rather than
            // adding to them.
            Assert.Equal(new[] { 2 }, (await new Database().GetServerSettings()).Levels.Select(x => x.Number));
        }
    }
}
