/*
 * Drives the calendar, test, result and explanation pages on a Phone against a Website, and below
 * that checks the week layout and the send rule on the library's view models directly. The helpers
 * build command lists: login passes the login and the calendar tips, and takeToday opens today's
 * day, answers the three questions through "js" commands as if sent from the web view, moves
 * between them with "swipe" and taps the send icon. Screens are found in the output as in
 * AccountTests, but after() here needs the exact command and a 1-based occurrence. Dates are
 * computed from today and printed in Dutch, since the website's data and the app's labels both
 * follow the current date.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Responses;
using Xamarin.Forms;
using Xunit;
using Calendar = CalroLio.Bradarex.Library.Models.Calendar;
using CalendarOrder = CalroLio.Bradarex.Library.Models.Calendar.CalendarOrder;

namespace Bradarex.Tests
{
    /// <summary>
    /// Issue 5: the calendars, their tips and banner, taking a test, its grade, result and explanation, opening the
    /// latest test and resuming. The demo account (level A1) has the tests of today and days -1, -2, -5 and -8 in the
    /// server's data, -2 and -5 done; today's test: 1 open (hablo), 2 choice (2), 3 choice (1).
    /// </summary>
    public class CalendarTests
    {
        /// <summary>
        /// Day and month names are checked in nl-NL, the form the app prints them in, whatever the
        /// test machine's culture is.
        /// </summary>
        static readonly CultureInfo dutch = new CultureInfo("nl-NL");

        static string[] login(string email, params string[] commands)
        {
            // The extra commands run after the last "tap OK", which closes the calendar tips.
            return ["type entry_email " + email, "type entry_password demo", "tap button_login", "answer Allow", "swipe 3", "tap OK", .. commands];
        }

        static string[] loggedIn(params string[] commands)
        {
            return login("demo@example.com", commands);
        }

        /// <summary>
        /// A calendar day as it is shown: the short day name and the day number ("ma 14").
        /// </summary>
        static string day(int offset)
        {
            // For example, on Friday 6 December 2024, day(-5) is Sunday 1 December and gives "zo
            // 1".
            return DateTime.Today.AddDays(offset).ToString("ddd d", dutch);
        }

        /// <summary>
        /// Today's test of level A1 taken (past its tips the first time), with these answers, and sent.
        /// </summary>
        static string[] takeToday(string open, int second, int third, bool tips = true)
        {
            // The tips are passed only when tips is true, as they show the first time only. "swipe
            // n" goes to carousel position n counted from 0: question 1 is at position 0, swipe 1
            // shows question 2 and swipe 2 question 3. The open answer goes as "Open: " plus the
            // text, a choice as the option's number.
            return ["tap " + day(0), .. tips ? new[] { "swipe 1", "tap OK" } : [], "js Open: " + open, "swipe 1", "js " + second, "swipe 2", "js " + third, "tap icon_send_on.png"];
        }

        /// <summary>
        /// What the phone printed after the n-th time (from 1) it was given the command.
        /// </summary>
        static string after(string output, string command, int n = 1)
        {
            // The newline after the command makes the match exact, so "look 1" never picks a "look
            // 10" screen; ElementAt throws when the command occurs fewer than n times.
            return output.Split("\n> ").Where(x => x.StartsWith(command + "\n")).ElementAt(n - 1);
        }

        static string[] daysOn(string screen)
        {
            // Captures the text of each tappable Day line, in the order the page shows them.
            return Regex.Matches(screen, "  Day \"([^\"]*)\" \\[tap\\]").Select(x => x.Groups[1].Value).ToArray();
        }

        static int count(string log, string action)
        {
            // The action goes into the pattern unescaped, so it must be a plain word such as
            // calendar, grade or banner.
            return Regex.Matches(log, "\\[server\\] " + action + " ->").Count;
        }

        [Fact]
        public void EachLevelHasACalendarTabWithItsTestsAndTheDoneOnesLookDone()
        {
            // One phone serves both websites: the second Run starts again with the account stored
            // by the first.
            using var phone = new Phone();
            using (var website = new Website())
            {
                // After logging in, the looks of two days are printed, the calendar is pulled down
                // once and the B1 tab is opened.
                string output = phone.Run(website, loggedIn("look " + day(-2), "look " + day(0), "refresh", "tap Level B1"));
                // The screen after the tips close is the first A1 calendar, before any refresh.
                string calendar = after(output, "tap OK");
                Assert.Contains("[tabs] *Level A1* | Level A2 | Level B1", calendar);
                Assert.Contains("  Label \"" + DateTime.Today.ToString("MMMM", dutch) + "\"", calendar);
                // Weeks and days descending, as the setting is at first.
                Assert.Equal(new[] { day(0), day(-1), day(-2), day(-5), day(-8) }, daysOn(calendar));
                // Day -2 is done and shows the inactive colour; today's test is not and shows the
                // active one.
                Assert.Matches("\\[look\\] Day \"" + day(-2) + "\" \\[tap\\]: background #\\w+ \\(colorButtonInactive\\)", output);
                Assert.Matches("\\[look\\] Day \"" + day(0) + "\" \\[tap\\]: background #\\w+ \\((colorButtonActive)", output);
                // Four downloads: one per level tab at login plus the pull-down; switching to B1
                // downloads nothing new.
                Assert.Equal(4, count(website.Log, "calendar"));
                string b1 = after(output, "tap Level B1");
                Assert.Contains("[tabs] Level A1 | Level A2 | *Level B1*", b1);
                // B1 has no test today, so the page names today's weekday in full instead.
                Assert.Contains("  Label \"There is no test on " + dutch.DateTimeFormat.GetDayName(DateTime.Today.DayOfWeek) + ".\"", b1);
                // B1's days are its own: none today, and day -7 where A1 has -8.
                Assert.Equal(new[] { day(-1), day(-2), day(-5), day(-7) }, daysOn(b1));
            }
            using (var website = new Website("--refuse calendar"))
            {
                // With the calendar request refused, the page shows the failure text above the
                // refresh view.
                string output = phone.Run(website);
                Assert.Contains("  Label \"The calendar could not be loaded. Please try again later.\"\n  RefreshView\n  CachedImage", output);
            }
        }

        [Fact]
        public void TheCalendarTipsCloseOnlyFromTheLastAndDoNotComeAgain()
        {
            using var website = new Website();
            using var phone = new Phone();
            // OK is tapped once before the tips are swiped to their end.
            string output = phone.Run(website, "type entry_email demo@example.com", "type entry_password demo", "tap button_login", "answer Allow", "tap OK", "swipe 3", "tap OK");
            Assert.Contains("=== popup Tutorial ===\n  CarouselView item 1 of 4\n  Label \"Tip 1 of 4\"", after(output, "answer Allow"));
            // That early OK is refused with a message and the tips stay.
            Assert.StartsWith("tap OK\n! \"OK\" is disabled\n", after(output, "tap OK"));
            // After swipe 3, on tip 4 of 4, the screen ends with a tappable OK button.
            Assert.EndsWith("  MockButton \"OK\" [tap]", after(output, "swipe 3"));
            Assert.Contains("=== Level A1 (Calendar) ===", after(output, "tap OK", 2));
            // Coming back to the calendar later does not show the tips again.
            Assert.DoesNotContain("Tutorial", phone.Run(website, "menu", "tap Calendar"));
        }

        [Fact]
        public void TheCalendarAndResultShowTheBannerWhoseTapOpensItsAddress()
        {
            using var website = new Website();
            using var phone = new Phone();
            // The banner is tapped on the calendar, on the result after a test, and on the result
            // again after a visit to About.
            string output = phone.Run(website, loggedIn(["tap image", .. takeToday("hablo", 2, 1), "tap image", "menu", "tap About", "back", "tap image"]));
            // Each tap opens the banner's address in the browser and records an analytics event,
            // and the page stays where it was.
            const string tapped = "[browser] https://www.example.com/spaans-cursus\n[analytics] Tapped Banner {Site=https://www.example.com/spaans-cursus}\n";
            Assert.StartsWith("tap image\n" + tapped + "=== Level A1 (Calendar) ===", after(output, "tap image"));
            Assert.StartsWith("tap image\n" + tapped + "=== Result (Result) ===", after(output, "tap image", 2));
            // Back on the result, the banner slides in again and can be seen.
            Assert.StartsWith("tap image\n" + tapped + "=== Result (Result) ===", after(output, "tap image", 3));
            Assert.Equal(4, count(website.Log, "banner"));
        }

        [Fact]
        public void ATestLoadsWithAPopupAndIsAnsweredThroughItsPagesBeforeItCanBeSent()
        {
            // The website answers the test request slowly, so the loading popup is on screen right
            // after the tap; 3000 ms later the test has arrived and shows its own two tips.
            using var website = new Website("--slow test");
            using var phone = new Phone();
            // Each "look" before and after an answer shows the question's page number changing
            // colour; the send icon is tapped while it is still off.
            string output = phone.Run(website, loggedIn("tap " + day(0), "wait 3000", "swipe 1", "tap OK", "look 1", "js Open: hablo", "look 1",
                "tap icon_send_off.png", "swipe 1", "look 2", "js 2", "swipe 2", "js 1"));
            Assert.Contains("=== popup LoadingPopup ===\n  ActivityIndicator running\n  Label \"Loading test...\"", after(output, "tap " + day(0)));
            Assert.Contains("=== popup Tutorial ===\n  CarouselView item 1 of 2", after(output, "wait 3000"));
            string test = after(output, "tap OK", 2);
            Assert.Contains("=== A1 - " + DateTime.Today.ToString("d MMMM", dutch) + " (Test) ===", test);
            // The header has the send icon still off, then the carousel of three questions, each
            // in a web view; the input calls onOpenInputChanged on every change.
            Assert.Contains("  CachedImage \"icon_send_off.png\" [tap]\n  CarouselView item 1 of 3\n  HybridWebView webView\n    | Question 1\n"
                + "    | Fill in the verb hablar: Yo ___ español.\n    | Your answer\n    | [input text \"\" placeholder \"Your answer\"](oninput: onOpenInputChanged(this))", test);
            // Unanswered, question 1's number is in the inactive text colour; once answered it
            // turns to the main colour.
            Assert.Matches("\\[look\\] Label \"1\": text #\\w+ \\([^)]*colorTextInactive\\), bold, underlined", after(output, "look 1"));
            Assert.Matches("\\[look\\] Label \"1\": text #\\w+ \\(colorMain\\), bold, underlined", after(output, "look 1", 2));
            // Tapping the off icon keeps the test on question 1 instead of sending.
            Assert.Contains("CarouselView item 1 of 3", after(output, "tap icon_send_off.png"));
            // This is the second "swipe 1" in the run, the first being in the test's tips.
            Assert.Contains("    | (onclick: onOptionClicked(2)) the apple", after(output, "swipe 1", 2));
            Assert.Matches("\\[look\\] Label \"2\": text #\\w+ \\([^)]*colorTextInactive\\), bold, underlined", after(output, "look 2"));
            // After question 2 the icon stays off because question 3 is still open; answering it
            // turns the icon on.
            Assert.Contains("  CachedImage \"icon_send_off.png\" [tap]", after(output, "js 2"));
            Assert.Contains("  CachedImage \"icon_send_on.png\" [tap]", after(output, "js 1"));
            // Nothing was sent, so the website graded nothing.
            Assert.Equal(0, count(website.Log, "grade"));
        }

        [Fact]
        public void SendingGradesTheTestWhoseDayTurnsDoneAndAsksBeforeItIsDoneAgain()
        {
            using var website = new Website();
            using var phone = new Phone();
            // Answers hablo, 2 and 3 get questions 1 and 2 right and 3 wrong, since 1 is right
            // there. Back on the calendar today is tapped twice more: the redo dialog is answered
            // NO with Do not show this again on, then the test opens at once.
            string output = phone.Run(website, loggedIn([.. takeToday("hablo", 2, 3), "back", "look " + day(0), "tap " + day(0),
                "toggle Do not show this again", "tap NO", "tap " + day(0)]));
            // Two of three correct shows 67%, 2/3 rounded.
            Assert.Contains("=== Result (Result) ===\n[bar] < back | Result\n  Label \"67%\"", after(output, "tap icon_send_on.png"));
            Assert.Contains("=== Level A1 (Calendar) ===", after(output, "back"));
            Assert.Matches("\\[look\\] Day \"" + day(0) + "\" \\[tap\\]: background #\\w+ \\(colorButtonInactive\\)", output);
            // The second tap on today asks before the test is done again.
            Assert.Contains("=== popup RemovableDialog ===\n  Label \"Do test\"\n  Label \"You have already done this test. Do you want to do it again?\"", after(output, "tap " + day(0), 2));
            Assert.Contains("=== Level A1 (Calendar) ===", after(output, "tap NO"));
            // The third tap opens the test without the dialog, since it was told not to show
            // again, and the start is recorded as a redo.
            Assert.StartsWith("tap " + day(0) + "\n[analytics] Test Started {Level=1, Redo=Yes}\n=== A1 - ", after(output, "tap " + day(0), 3));
            // Only the one sent test was graded.
            Assert.Equal(1, count(website.Log, "grade"));
        }

        [Fact]
        public void TheResultSharesTheScoreOpensTheChartAndMakesWayForTheExplanation()
        {
            using var website = new Website();
            using var phone = new Phone();
            // The test is scored 2 of 3 again, then the result's share, score progress and
            // explanation buttons are tapped and the explanation is left with back.
            string output = phone.Run(website, loggedIn([.. takeToday("hablo", 2, 3), "tap SHARE", "tap SCORE PROGRESS", "tap EXPLANATION", "back"]));
            // The share text has the correct count and a share link on the website's host.
            Assert.StartsWith("tap SHARE\n[share] My score | I answered 2 questions correctly in Spaans! | " + website.Host + "/website/share.php?nr=2\n", after(output, "tap SHARE"));
            // Host is escaped because its dots would match any character; the chart link carries
            // today's date and the user, while the key is only checked to be word characters.
            Assert.Matches("^tap SCORE PROGRESS\n\\[browser\\] " + Regex.Escape(website.Host) + "\\?pag=69&.*&dat=" + DateTime.Today.ToString("yyyy-MM-dd") + "&user=1&key=\\w+\n", after(output, "tap SCORE PROGRESS"));
            Assert.Contains("=== Results A1 - " + DateTime.Today.ToString("d MMMM", dutch) + " (Explanation) ===", after(output, "tap EXPLANATION"));
            // Back from the explanation goes to the calendar, not to the result, so the result
            // page was replaced.
            Assert.Contains("=== Level A1 (Calendar) ===", after(output, "back"));
        }

        [Fact]
        public void TheExplanationShowsYourAndTheCorrectAnswersAndOpensTheSeeAlsoLinks()
        {
            using var website = new Website();
            using var phone = new Phone();
            // With habla, question 1 is wrong; both see-also links of question 1 are opened, then
            // questions 2 and 3 are viewed.
            string output = phone.Run(website, loggedIn([.. takeToday("habla", 2, 3), "tap EXPLANATION", "js Link: 0", "js Link: 1", "swipe 1", "swipe 2"]));
            // Each answer line has an icon for right or wrong and for yours or other, followed by
            // the explanation and its see-also links.
            Assert.Contains("    | Question 1\n    | Fill in the verb hablar: Yo ___ español.\n    | [icon_answer_incorrect_yours.png: 0] habla\n"
                + "    | [icon_answer_correct_other.png: 0] hablo\n    | Explanation\n    | In the present tense the first person singular of -ar verbs ends in -o: yo hablo.\n"
                + "    | (onclick: onLinkClicked(0)) [icon_seealso.png: See also] The present tense of -ar verbs\n"
                + "    | (onclick: onLinkClicked(1)) [icon_seealso.png: See also] hablar in the dictionary of the RAE", after(output, "tap EXPLANATION"));
            // The first link is a page of the website, pag=120.
            Assert.StartsWith("js Link: 0\n[browser] " + website.Host + "?pag=120&", after(output, "js Link: 0"));
            // The second opens an outside address as it is.
            Assert.StartsWith("js Link: 1\n[browser] https://dle.rae.es/hablar\n", after(output, "js Link: 1"));
            // This is the third "swipe 1" in the run: on question 2 the given option 2 is right,
            // so it is marked as yours and correct.
            Assert.Contains("    | [icon_answer_incorrect_other.png: 1] the pear\n    | [icon_answer_correct_yours.png: 2] the apple\n", after(output, "swipe 1", 3));
            // On question 3 option 3 was given but 1 is right, so 1 is correct_other and 3 is
            // incorrect_yours.
            Assert.Contains("    | [icon_answer_correct_other.png: 1] la\n    | [icon_answer_incorrect_other.png: 2] el\n    | [icon_answer_incorrect_yours.png: 3] los\n", after(output, "swipe 2", 2));
        }

        [Fact]
        public void WithTheSettingOnTheCalendarOpensTheLatestTestUntilItIsDone()
        {
            using var website = new Website();
            using var phone = new Phone();
            // With the setting on, the calendar opens today's open test at once; after its tips,
            // back and a pull-down, the test is taken without tips and the calendar is opened
            // again.
            string output = phone.Run(website, loggedIn(["menu", "tap Settings", "toggle Go to latest test", "menu", "tap Calendar", "swipe 1", "tap OK",
                "back", "refresh", .. takeToday("hablo", 2, 1, false), "menu", "tap Calendar"]));
            // The first time the calendar is opened it starts the test at once, and not as a redo.
            Assert.StartsWith("tap Calendar\n[analytics] Test Started {Level=1}\n", after(output, "tap Calendar"));
            // The second tap OK closes the tips of today's test.
            Assert.Contains("=== A1 - " + DateTime.Today.ToString("d MMMM", dutch) + " (Test) ===", after(output, "tap OK", 2));
            // A pull-down downloads the calendars again but opens no test.
            Assert.StartsWith("refresh\n=== Level A1 (Calendar) ===", after(output, "refresh"));
            // Once today's test is done, opening the calendar just shows it.
            Assert.StartsWith("tap Calendar\n=== Level A1 (Calendar) ===", after(output, "tap Calendar", 2));
        }

        [Fact]
        public void ResumingRebuildsTheCalendarOnlyWhenTheServerHasANewerTest()
        {
            // Level B1's test of today comes out a minute after the server starts.
            using var website = new Website();
            using var phone = new Phone();
            // The B1 account sleeps and resumes once before its test of today exists, and once
            // more after 60 s, when it does.
            string output = phone.Run(website, login("b1@example.com", "sleep", "resume", "wait 60000", "sleep", "resume"));
            string before = after(output, "resume");
            // At the first resume B1 still has no test today.
            Assert.Contains("[tabs] Level A1 | Level A2 | *Level B1*\n  Label \"There is no test on " + dutch.DateTimeFormat.GetDayName(DateTime.Today.DayOfWeek) + ".\"", before);
            Assert.Equal(new[] { day(-1), day(-2), day(-5), day(-7) }, daysOn(before));
            string later = after(output, "resume", 2);
            Assert.DoesNotContain("There is no test", later);
            // At the second resume today's day joins the list at the front.
            Assert.Equal(new[] { day(0), day(-1), day(-2), day(-5), day(-7) }, daysOn(later));
            // Three calendars at the start, one check at each resume and three again for the rebuild.
            Assert.Equal(8, count(website.Log, "calendar"));
        }
    }

    /// <summary>
    /// The rules under issue 5's jobs that a phone run does not show: the weekday columns of a calendar week and when
    /// the answers of a test count as given.
    /// </summary>
    [Collection("Library")]
    public class CalendarRuleTests
    {
        /// <summary>
        /// The day numbers of a week view, by column, with the number of columns first ("3: 4,7 in 1,2").
        /// </summary>
        private static async Task<string> columns(Week model)
        {
            // Binds a new view to a view model whose SetModel has finished, then reads the result
            // off its grid.
            return shown(new CalroLio.Bradarex.Library.Views.Week { BindingContext = await viewModelOf(model) });
        }

        private static async Task<CalroLio.Bradarex.Library.ViewModels.Week> viewModelOf(Week model)
        {
            var viewModel = new CalroLio.Bradarex.Library.ViewModels.Week();
            await viewModel.SetModel(model);
            return viewModel;
        }

        private static string shown(CalroLio.Bradarex.Library.Views.Week week)
        {
            // The view's Content must be a Grid and each child's BindingContext a Day view model,
            // or the casts throw.
            var grid = (Grid)week.Content;
            // Written as the column count, then the day numbers in child order, then the column of
            // each child in the same order.
            return grid.ColumnDefinitions.Count + ": " + string.Join(",", grid.Children.Select(x => ((CalroLio.Bradarex.Library.ViewModels.Day)x.BindingContext).Model.Date.Day))
                + " in " + string.Join(",", grid.Children.Select(Grid.GetColumn));
        }

        [Fact]
        public async Task AWeekHasAColumnForEachWeekdayWithTestsAndPutsEachDayInItsOwn()
        {
            // LibraryApp.Me and its AppSettings are shared across the Library collection, so the
            // order set here stays for any later test.
            var app = LibraryApp.Me;
            // Tests on Mondays, a Wednesday and a Saturday.
            string xml = "<calendar level=\"1\">" + string.Concat(new[] { "2024-11-25", "2024-12-02", "2024-12-04", "2024-12-07" }
                .Select(x => $"<testdate date=\"{x}\" done=\"0\"/>")) + "</calendar>";
            Calendar calendar = Response<Calendar>.Parse<CalendarResponse>(xml).Model;
            var week = new Week { Number = 49 };
            // Week 49 gets only 4 December, a Wednesday, and 7 December, a Saturday.
            week.Tests.AddRange(calendar.Tests.Where(x => x.Date.Day == 7 || x.Date.Day == 4));

            // Ascending days: the calendar has tests on Monday, Wednesday and Saturday, so there
            // are three columns; Wednesday goes to column 1 and Saturday to 2, and Monday's column
            // 0 stays empty in this week.
            app.AppSettings.CalendarOrder = CalendarOrder.WeeksDescending_DaysAscending;
            Assert.Equal("3: 4,7 in 1,2", await columns(week));
            // Descending days reverse the columns: Saturday in 0, Wednesday in 1, and Monday's
            // column 2 stays empty.
            app.AppSettings.CalendarOrder = CalendarOrder.WeeksAscending_DaysDescending;
            Assert.Equal("3: 7,4 in 0,1", await columns(week));

            // The same view given another week, then another context and no days, shows only what it has now.
            var earlier = new Week { Number = 48 };
            earlier.Tests.Add(calendar.Tests.Single(x => x.Date.Day == 25));
            var view = new CalroLio.Bradarex.Library.Views.Week { BindingContext = await viewModelOf(week) };
            int contextChanges = 0;
            view.BindingContextChanged += (sender, args) => contextChanges++;
            // Week 48 holds only Monday 25 November, which the still descending order puts in
            // column 2.
            view.BindingContext = await viewModelOf(earlier);
            Assert.Equal("3: 25 in 2", shown(view));
            view.BindingContext = null;
            // Two changes are counted, the new week and the null, because the handler was added
            // after the first context.
            Assert.Equal(2, contextChanges);
            // Setting Days to null removes the day children, but the three columns remain.
            view.Days = null;
            Assert.Equal("3:  in ", shown(view));
        }

        [Fact]
        public async Task ATestCanBeSentOnlyWhileEachQuestionHasAnAnswer()
        {
            var app = LibraryApp.Me;
            // Level 1 is stored so that the settings know the test's level before the view model
            // is set.
            await app.StoreServerSettings(Response<ServerSettings>.Parse<ServerSettingsResponse>("<settings hasGroups=\"0\"><level id=\"1\" shortName=\"A1\" mediumName=\"Level A1\" longName=\"Beginner\"/></settings>").Model);
            var model = new Test { Level = 1, Date = new DateTime(2024, 12, 2) };
            model.Add(new OpenQuestion { Number = 1 });
            var choice = new MultipleChoiceQuestion { Number = 2 };
            choice.AddOption(new Option { Number = 1 });
            choice.AddOption(new Option { Number = 2 });
            model.Add(choice);
            var test = new CalroLio.Bradarex.Library.ViewModels.Test();
            await test.SetModel(model);

            // JavascriptToCSharp takes the same strings as the phone's js command: "Open: " plus
            // the text for the open question.
            test.Questions[0].JavascriptToCSharp.Execute("Open: hablo");
            // The choice question has no answer yet, so sending is not possible.
            Assert.False(test.GradeTestCommand.CanExecute(null));
            test.Questions[1].JavascriptToCSharp.Execute("2");
            // A second choice replaces the first, leaving 1 as the given answer.
            test.Questions[1].JavascriptToCSharp.Execute("1");
            Assert.Equal("1", choice.GivenAnswer);
            Assert.True(test.GradeTestCommand.CanExecute(null));
            // Emptying the input takes the typed answer back.
            test.Questions[0].JavascriptToCSharp.Execute("Open: ");
            Assert.False(test.GradeTestCommand.CanExecute(null));
        }
    }
}
