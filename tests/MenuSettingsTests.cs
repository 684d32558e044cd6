/*
 * Drives the whole app through the test Phone against a test Website. Commands such as "tap",
 * "type", "answer" and "menu" are given as strings. Run returns a transcript in which each command
 * appears as "> command", followed by the screens, alerts and browser openings it caused. The
 * tests search that transcript with Contains and with the helpers daysAfter and switchAfter. A
 * second class checks the menu view model on its own by firing ServerSettingsReceivedEvent
 * directly.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Resources;
using Xunit;

namespace Bradarex.Tests
{
    /// <summary>
    /// Issue 6: the side menu, About, Contact and Settings.
    /// </summary>
    public class MenuSettingsTests
    {
        /// <summary>
        /// Logging in on a fresh phone, answering the notification permission and past the calendar's tips.
        /// </summary>
        private static string[] loggedIn(string permission, params string[] commands)
        {
            // The login script types the credentials, answers the notification permission with the
            // given answer, swipes through three tip pages and closes the last one. The commands
            // of the test are then spread after it.
            return ["type entry_email demo@example.com", "type entry_password demo", "tap button_login", "answer " + permission, "swipe 3", "tap OK", .. commands];
        }

        /// <summary>
        /// The days of the calendar screen shown after the command.
        /// </summary>
        private static string[] daysAfter(string screen, string command)
        {
            // IndexOf finds the '>' of the command line, and +1 starts the text just after it. If
            // the command is missing, IndexOf gives -1 and the whole transcript is used.
            string shown = screen.Substring(screen.IndexOf("> " + command + "\n") + 1);
            // The text ends at the next command, so only the screens this command produced are
            // searched.
            int end = shown.IndexOf("\n> ");
            // Only lines indented by two spaces that start with Day are taken, in transcript
            // order. For example, a screen with three days gives an array of three lines whose
            // order shows the calendar's layout.
            return Regex.Matches(end < 0 ? shown : shown.Substring(0, end), "  Day \"[^\"]*\"").Select(x => x.Value).ToArray();
        }

        /// <summary>
        /// The shown switch of a setting: the one after the setting's description.
        /// </summary>
        private static string switchAfter(string screen, string description)
        {
            // The same setting can be drawn several times as toggles redraw the page, so every
            // match is collected.
            MatchCollection matches = Regex.Matches(screen, "Label \"" + Regex.Escape(description) + "\"\n  Switch (on|off)");
            // The last match is the state after the final command. If there is no match, Count - 1
            // is -1 and the indexer throws.
            return matches[matches.Count - 1].Groups[1].Value;
        }

        [Fact]
        public void TheMenuShowsTheUserAndRunsItsItems()
        {
            // One phone is used for both websites, so the second run starts in the state the first
            // left and does not log in again.
            using var phone = new Phone();
            using (var website = new Website())
            {
                string screen = phone.Run(website, loggedIn("Allow", "menu", "tap About", "menu", "tap Calendar", "menu", "tap Score"));
                // The menu header shows the user's nickname, e-mail and level before the first
                // item.
                Assert.Contains("  Label \"Demo\"\n  Label \"demo@example.com\"\n  Label \"Level 1\"\n  StackLayout \"Calendar\" [tap] bold\n", screen);
                Assert.Contains("> tap Calendar\n=== Level A1 (Calendar) ===", screen);
                // Score opens the browser at the site with page, app version, OS, user and key in
                // the query.
                Assert.Contains("> tap Score\n[browser] " + website.Host + "?pag=69&appversion=1.0&appos=Android%20-%2013&user=1&key=", screen);
                // Without the "--groups" option the site has no groups, so the menu has no Groups
                // item.
                Assert.DoesNotContain("\"Groups\"", screen);
            }
            using (var website = new Website("--groups"))
            {
                string screen = phone.Run(website, "menu", "tap Groups", "menu", "tap Log out", "answer Yes", "menu");
                Assert.Contains("> tap Groups\n[browser] " + website.Host + "?pag=13&", screen);
                // After logging out, the menu still lists Settings but disables it.
                Assert.Contains("StackLayout \"Settings\" [tap] disabled\n  StackLayout \"About\" [tap]\n", screen);
            }
        }

        [Fact]
        public void AboutShowsTheAppAndOpensThePartnersAddresses()
        {
            using var website = new Website();
            using var phone = new Phone();
            string screen = phone.Run(website, "menu", "tap About", "tap logo_mt.png");
            Assert.Contains("  Label \"Spaans\"\n  Label \"Version 1.0\"\n  Label \"© CalroLio. All rights reserved.\"\n", screen);
            Assert.Contains("  Label \"In cooperation with\"\n  CachedImage \"logo_mt.png\" [tap]\n", screen);
            Assert.Contains("[browser] http://www.partner.example/", screen);
        }

        [Fact]
        public void ContactShowsItsTextsAndOpensTheContactPage()
        {
            using var website = new Website();
            using var phone = new Phone();
            string screen = phone.Run(website, "menu", "tap Feedback", "tap GO TO THE WEBSITE");
            Assert.Contains("Label \"Do you have a question or a comment about Spaans? We would like to hear from you.\"", screen);
            Assert.Contains("[browser] " + website.Host + "?pag=34&", screen);
        }

        [Fact]
        public void TheAccountSettingsChangeNicknamePasswordAndLevel()
        {
            using var website = new Website();
            using var phone = new Phone();
            string screen = phone.Run(website, loggedIn("Allow", "menu", "tap Settings",
                "tap Nickname", "type Nickname Paco", "tap SAVE",
                "tap Password", "type Current password demo", "type New password nuevo", "type Repeat new password nuevo", "tap SAVE", "answer OK",
                "tap Level", "answer Level A2", "answer OK", "menu"));
            // The saved nickname shows under the Nickname button.
            Assert.Contains("OGButton \"Nickname\"\n  Label \"Paco\"\n", screen);
            // The level choice lists the three levels and Cancel.
            Assert.Contains("[action sheet] Change level\n  [Level A1] [Level A2] [Level B1] [Cancel]", screen);
            // Confirming the new level returns to the calendar at that level.
            Assert.Contains("> answer OK\n=== Level A2 (Calendar) ===", screen);
            Assert.Contains("  Label \"Paco\"\n  Label \"demo@example.com\"\n  Label \"Level 2\"\n", screen);

            // The next start logs in by itself with the new password, at the new level.
            screen = phone.Run(website);
            // The stored login brings the user straight to the calendar at the new level, without
            // the login form.
            Assert.StartsWith("=== Level A2 (Calendar) ===", screen);
        }

        [Fact]
        public void TheCalendarSettingsSwitchTheLatestTestAndLayTheCalendarOutAgain()
        {
            using var website = new Website();
            using var phone = new Phone();
            string screen = phone.Run(website, loggedIn("Allow", "menu", "tap Settings", "toggle Go to latest test",
                "tap Calendar order", "answer Weeks ascending, days ascending", "back"));
            // The toggled switch shows on.
            Assert.Equal("on", switchAfter(screen, "Open the latest test when the app starts."));
            Assert.Contains("Label \"Weeks ascending, days ascending\"", screen);
            // The calendar was in the default order, weeks and days descending.
            string[] before = daysAfter(screen, "tap OK");
            // At least two days are needed, otherwise the reversal below would prove nothing.
            Assert.True(before.Length > 1);
            // The ascending order shows the same days in exactly the reverse order.
            Assert.Equal(before.Reverse(), daysAfter(screen, "back"));
        }

        [Fact]
        public void TheMessageSettingsAreSentAndARefusalIsShownAndUndone()
        {
            // The site refuses every notificationSetting request, so the changes sent for
            // notifications come back with an error.
            using var website = new Website("--refuse notificationSetting");
            using var phone = new Phone();
            string screen = phone.Run(website, loggedIn("Don't allow", "menu", "tap Settings",
                "toggle E-mail", "toggle Notifications", "toggle Notifications", "answer Allow", "toggle Vibration", "answer OK"));
            // The e-mail switch ends off after one toggle.
            Assert.Equal("off", switchAfter(screen, "Receive messages by e-mail."));
            // At login the permission was not allowed, so turning notifications on asks again.
            Assert.Contains("[permission] Allow Spaans to send you notifications?\n  [Allow] [Don't allow]\n> answer Allow", screen);
            // The refusal shows a generic error alert with the server's error number.
            Assert.Contains("[alert] Error\n  An error occurred (error 1).\n  [OK]\n> answer OK", screen);
            // The refused vibration change is undone, so the switch shows off again.
            Assert.Equal("off", switchAfter(screen, "Vibrate for a notification."));
        }

        [Fact]
        public void ResettingTheTipsAsksFirstAndStoppingTheAccountOpensTheUnsubscribePage()
        {
            using var website = new Website();
            using var phone = new Phone();
            // Reset tips asks for confirmation first, and Stop account then opens the unsubscribe
            // page in the browser.
            string screen = phone.Run(website, loggedIn("Allow", "menu", "tap Settings", "tap Reset tips", "answer Yes", "tap Stop account"));
            Assert.Contains("[alert] Reset tips\n  All tips and dialogs will be shown again.\n  [Yes] [No]", screen);
            Assert.Contains("[browser] " + website.Host + "/unsubscribe.php?appversion=1.0&appos=Android%20-%2013&user=1&key=", screen);

            // The tips show again on the next start.
            screen = phone.Run(website);
            // After the reset, the tutorial popup shows again on the next start.
            Assert.Contains("=== popup Tutorial ===", screen);
        }
    }

    /// <summary>
    /// Shares the "Library" collection because the event fired here is static and other library
    /// tests use it too.
    /// </summary>
    [Collection("Library")]
    public class MenuLibraryTests
    {
        /// <summary>
        /// The server settings come at each login; the site can gain or lose its groups between two.
        /// </summary>
        [Fact]
        public async Task TheGroupsItemComesAndGoesWithTheServerSettings()
        {
            _ = LibraryApp.Me;
            var model = new Menu();
            // The model holds Calendar and Score. The asserts below list only Score and Groups
            // among the shown titles.
            model.Add(new MenuItem(Strings.menu_calendar, true, true, "CalroLio.Bradarex.Library.Resources.Images.icon_calendar.png"),
                new MenuItem(Strings.menu_score, true, false, "CalroLio.Bradarex.Library.Resources.Images.icon_score.png"));
            var menu = new CalroLio.Bradarex.Library.ViewModels.Menu();
            await menu.SetModel(model);
            try
            {
                // Server settings with groups make the menu insert Groups in front of Score.
                await ServerSettingsReceivedEvent.Fire(this, new ServerSettingsReceivedEventArgs { NewSettings = new ServerSettings { HasGroups = true } });
                Assert.Equal(new[] { Strings.menu_groups, Strings.menu_score }, menu.MenuItems.Select(x => x.Title));

                await ServerSettingsReceivedEvent.Fire(this, new ServerSettingsReceivedEventArgs { NewSettings = new ServerSettings { HasGroups = false } });
                // Settings without groups remove the item again, so a later login can take it
                // away.
                Assert.Equal(new[] { Strings.menu_score }, menu.MenuItems.Select(x => x.Title));
            }
            finally
            {
                // Event handling is switched off in finally, even when an assertion fails, so
                // later firings in the collection do not reach this menu.
                menu.SetEvents(false);
            }
        }
    }
}
