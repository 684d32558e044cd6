/*
 * Checks how the app starts: the login form in the Dutch culture, its layout in both orientations,
 * and resuming into the latest test. It also checks how the phone's language and country map to
 * the app's culture.
 */
using CalroLio.Bradarex.Library.Droid.DependencyServices;
using Xunit;

namespace Bradarex.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The same login script as in MenuSettingsTests, with the permission allowed, ending on
        /// the calendar.
        /// </summary>
        static readonly string[] login = { "type entry_email demo@example.com", "type entry_password demo", "tap button_login", "answer Allow", "swipe 3", "tap OK" };

        [Fact]
        public void TheAppStartsOnTheLoginFormInDutch()
        {
            using var website = new Website();
            using var phone = new Phone();
            string screen = phone.Run(website, login);
            // The text before the first "> " is the first screen, before any command ran.
            string start = screen.Substring(0, screen.IndexOf("> "));
            Assert.Contains("CachedImage logo \"login_logo.png\"", start);
            Assert.Contains("OGEntry entry_email \"\" placeholder \"E-mail address\" no underline", start);
            Assert.Contains("OGEntry entry_password \"\" placeholder \"Password\" no underline", start);
            Assert.Matches("MockButton button_login \"LOG IN\" .*disabled", start);
            Assert.Contains("Label link_forgotpassword \"Forgot password?\" [tap]", start);
            Assert.Contains("Label link_register \"Register\" [tap]", start);
            // The calendar names its days in the app's culture, nl-NL.
            Assert.Matches("Day \"(ma|di|wo|do|vr|za|zo) [0-9]+\"", screen.Substring(screen.IndexOf("> tap OK")));
        }

        [Fact]
        public void TheLoginLayoutFollowsTheRotation()
        {
            using var website = new Website();
            using var phone = new Phone();
            // Splitting on the command gives the start screen, the screen after the first rotation
            // (landscape) and the one after the second.
            string[] screens = phone.Run(website, "rotate", "rotate").Split("> rotate");
            Assert.Contains("=== Login [landscape] ===", screens[1]);
            Assert.Contains("CachedImage logo_text \"login_text.png\"", screens[1]);
            // In portrait the text logo is left out.
            Assert.DoesNotContain("logo_text", screens[2]);
        }

        [Fact]
        public void ResumingReachesTheCalendar()
        {
            using var website = new Website();
            using var phone = new Phone();
            string screen = phone.Run(website, [.. login, "menu", "tap Settings", "toggle Go to latest test", "back", "sleep", "resume"]);
            // The calendar's OnResume opens the latest test, as the setting asks.
            Assert.Contains("[analytics] Test Started", screen.Substring(screen.IndexOf("> resume")));
        }

        [Theory]
        [InlineData("ms", "MY", "ms")]
        [InlineData("in", "ID", "id-ID")]
        [InlineData("gsw", "CH", "de-CH")]
        [InlineData("nl", "NL", "nl-NL")]
        [InlineData("fr", "XX", "fr")]
        [InlineData("gsw", "XX", "de-CH")]
        [InlineData("xx", "YY", "en")]
        public void TheCultureFollowsThePhonesLocale(string language, string country, string culture)
        {
            // The default locale is static and stays changed after each case. The cases show the
            // mapping: "in" becomes id-ID, "gsw" becomes de-CH whatever the country, an unknown
            // country keeps only the language, and an unknown language falls back to en.
            Java.Util.Locale.Default = new Java.Util.Locale(language, country);
            Assert.Equal(culture, new Localize().GetCurrentCultureInfo().Name);
        }
    }
}
