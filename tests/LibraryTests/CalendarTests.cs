/*
 * Tests the library's calendar and grading rules without a phone: render sets a model on a
 * Calendar view model, waits for that calendar's rendered event and writes out its months, weeks
 * and days, so one set of dates can be checked in all four orders. The other tests check that an
 * empty calendar is downloaded once, the ISO week of an early January day, and how graded answers
 * are matched to questions. They share LibraryApp.Me through the Library collection, so the
 * calendar order each test sets stays set for the next.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Responses;
using Xunit;
using CalendarOrder = CalroLio.Bradarex.Library.Models.Calendar.CalendarOrder;

namespace Bradarex.Tests
{
    [Collection("Library")]
    public class CalendarLibraryTests
    {
        /// <summary>
        /// The calendar page as the app builds it from the server's calendar: months, their ISO weeks and the days,
        /// written as "week:day,day" with " | " between months.
        /// </summary>
        private static async Task<string> render(Calendar model)
        {
            var calendar = new CalroLio.Bradarex.Library.ViewModels.Calendar();
            calendar.CalendarDownloaded += delegate { };
            // Continuations run asynchronously, so the awaiting test does not resume inside the
            // event's call of done.
            var rendered = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Func<object, CalendarEventArgs, Task> done = (sender, args) =>
            {
                // The rendered event is subscribed on the type, not on this instance, so renders
                // of other calendars are filtered out by sender.
                if (sender == calendar)
                {
                    rendered.TrySetResult(true);
                }
                return Task.CompletedTask;
            };
            CalendarRenderedEvent.Subscribe(done);
            try
            {
                await calendar.SetModel(model);
                // If no render comes within 30 s, WhenAny returns the delay and Assert.Same fails
                // instead of the test hanging.
                Assert.Same(rendered.Task, await Task.WhenAny(rendered.Task, Task.Delay(30000)));
            }
            finally
            {
                // Unsubscribed even when the wait fails, so the handler does not outlive the test.
                CalendarRenderedEvent.Unsubscribe(done);
            }
            // For example, a month holding weeks 49 and 1 is written "49:2,6 1:30".
            return string.Join(" | ", calendar.Months.Select(month => string.Join(" ", month.Weeks.Select(week =>
                week.Model.Number + ":" + string.Join(",", week.Days.Select(day => day.Model.Date.Day))))));
        }

        [Fact]
        public async Task TestsGroupIntoMonthsWeeksAndDaysInEachOfTheFourOrders()
        {
            var app = LibraryApp.Me;
            // The dates are given unsorted: 25 and 27 November fall in ISO week 48, 2 and 6
            // December in week 49, Monday 30 December in week 1 of 2025 but in December's month,
            // and 1 and 5 January in week 1.
            string xml = "<calendar level=\"1\">" + string.Concat(new[] { "2024-11-27", "2024-11-25", "2024-12-06", "2024-12-02", "2024-12-30", "2025-01-05", "2025-01-01" }
                .Select(x => $"<testdate date=\"{x}\" done=\"0\"/>")) + "</calendar>";
            Calendar model = Response<Calendar>.Parse<CalendarResponse>(xml).Model;

            // Right after parsing, the weekdays with a test are Monday, Wednesday, Friday and
            // Sunday, numbered 1 to 7 from Monday.
            Assert.Equal(new[] { 1, 3, 5, 7 }, Calendar.WeekdaysWithTest);

            app.AppSettings.CalendarOrder = CalendarOrder.WeeksAscending_DaysAscending;
            // December holds two weeks, and week 1 shows only the 30th there, as its January days
            // belong to January's month.
            Assert.Equal("48:25,27 | 49:2,6 1:30 | 1:1,5", await render(model));
            app.AppSettings.CalendarOrder = CalendarOrder.WeeksAscending_DaysDescending;
            Assert.Equal("48:27,25 | 49:6,2 1:30 | 1:5,1", await render(model));
            app.AppSettings.CalendarOrder = CalendarOrder.WeeksDescending_DaysAscending;
            // Descending weeks reverse the months and the weeks alike, so January comes first.
            Assert.Equal("1:1,5 | 1:30 49:2,6 | 48:25,27", await render(model));
            app.AppSettings.CalendarOrder = CalendarOrder.WeeksDescending_DaysDescending;
            Assert.Equal("1:5,1 | 1:30 49:6,2 | 48:27,25", await render(model));
        }

        [Fact]
        public async Task ACalendarWithoutTestsIsDownloadedOnceAndShownEmpty()
        {
            // Reading Me makes sure the shared app exists before the responder is used.
            _ = LibraryApp.Me;
            // Responder answers requests with this empty calendar and records them in Requests.
            using var website = new Responder("<calendar level=\"4\"/>");

            Assert.Equal("", await render(new Calendar { Level = 4 }));
            // Only one calendar request is made, so the empty answer is not asked for again.
            Assert.Single(website.Requests, x => x.Contains("action=calendar"));
        }

        [Fact]
        public void EarlyJanuaryDaysCanBelongToTheLastWeekOfThePreviousYear()
        {
            // 3 January 2021 is a Sunday; ISO week 1 of 2021 starts on Monday 4 January, so the
            // 3rd is in week 53 of 2020.
            Assert.Equal(53, new DateTime(2021, 1, 3).GetWeekNumber());
        }

        [Fact]
        public void GradedAnswersGoToTheirQuestionsAndCountWhenTheyMatch()
        {
            var test = new Test();
            var choice = new MultipleChoiceQuestion { Number = 1 };
            choice.AddOption(new Option { Number = 1 });
            choice.AddOption(new Option { Number = 2, IsSelected = true });
            test.Add(choice);
            // Question 2's answer has spaces and a capital, and question 4 has no answer at all.
            foreach (var (number, given) in new[] { (2, " Casa "), (3, "perro"), (4, null), (5, "sol") })
            {
                var open = new OpenQuestion { Number = number };
                open.SetGivenAnswer(given);
                test.Add(open);
            }
            var answers = new Answers();
            // Question 5 gets no answer, and the answer for question 9 has no question to go to.
            foreach (var (number, correct) in new[] { (1, "2"), (2, "casa"), (3, "gato"), (4, "agua"), (9, "x") })
            {
                answers.Items.Add(new Answer { QuestionNumber = number, CorrectAnswer = correct });
            }

            test.Add(answers);

            // Each question carries its own answer; question 5's is null and prints as empty, and
            // answer 9 went nowhere.
            Assert.Equal("2,casa,gato,agua,", string.Join(",", test.Questions.Select(x => x.Answer?.CorrectAnswer)));
            // Only the choice with option 2 selected and " Casa " against casa count: the open
            // answer is matched without its spaces and case, perro is not gato, and a missing
            // given answer is not correct.
            Assert.Equal(new[] { 1, 2 }, test.Questions.Where(x => x.IsCorrectlyAnswered).Select(x => x.Number));
            Assert.Equal(2, test.CorrectCount);
        }
    }
}
