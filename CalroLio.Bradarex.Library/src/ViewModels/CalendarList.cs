/*
 * Holds one Calendar view model per level from the server settings and selects the one that
 * matches the user's level. Setting a model runs ModelChanged, which rebuilds Calendars, and each
 * new Calendar starts its own download because its model has no tests yet. OnResume decides
 * whether to rebuild by comparing the newest local test date with the server's; otherwise it may
 * open the latest unfinished test. Finished downloads and render events come back here: a startup
 * download can open the latest test, and once every calendar has rendered, the tutorials in
 * TutorialIDs are shown. Tapped days arrive as DayClickedEvent and load the test behind a loading
 * popup.
 */
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Responses;
using CalroLio.Bradarex.Library.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.ViewModels
{
    /// <summary>
    /// ViewModel for the <see cref="Pages.TestCalendarPage"/>.
    /// </summary>
    public class CalendarList : ViewModel<Models.CalendarList>
    {
        /// <summary>
        /// Counts CalendarRenderedEvent arrivals and is compared with Calendars.Count to tell when
        /// every calendar has rendered.
        /// </summary>
        private int calendarsRenderedCounter;
        private static Guid[] tutorialIDs;

        private Calendar selectedCalendar;

        /// <summary>
        /// The IDs of the tutorials that should be shown at the calendar page. The last ID is the ID of the last tutorial, after 
        /// the tutorials are shown the latest test is opened if allowed by the settings.
        /// </summary>
        public static Guid[] TutorialIDs
        {
            get
            {
                // Built on first access and shared by all instances. The order matters because the
                // last entry is treated as the final tutorial.
                tutorialIDs = tutorialIDs ?? new Guid[]
                {
                    Models.Tutorial.CalendarID,
                    Models.Tutorial.CalendarLevelID,
                    Models.Tutorial.CalendarTestDaysID,
                    Models.Tutorial.CalendarPullDownToRefreshID
                };

                return tutorialIDs;
            }
        }

        /// <summary>
        /// The currently selected calendar. By default, the currently selected
        /// user's calendar.
        /// </summary>
        public Calendar SelectedCalendar
        {
            get => selectedCalendar;
            set => Set(ref selectedCalendar, value);
        }

        /// <summary>
        /// A calendar list can contain multiple <see cref="Models.Calendar"/> objects.
        /// Each <see cref="Models.Calendar"/> has tests for a specific level, and the
        /// <see cref="Models.CalendarList"/> has all of the calendars of all levels.
        /// </summary>
        public ObservableCollection<Calendar> Calendars { get; } = new ObservableCollection<Calendar>();

        public CalendarList()
        {
        }

        public override async void OnResume()
        {
            base.OnResume();

            User user = null;
            bool updateModel = false;
            int throwCounter = 0;

            try
            {
                var lastPage = Navigation.NavigationStack.LastOrDefault();

                // Acts only when this view model is bound to the page on top of the navigation
                // stack, so a resume while another page is showing leaves the calendars alone.
                if (lastPage.BindingContext != this)
                    return;

                user = await BradarexApp.Me.Database.GetUser();
                if (user == null)
                {
                    // Without a stored user, the login page is shown and nothing else happens.
                    await BradarexApp.Me.ShowLoginPage();
                    return;
                }

                updateModel = Model == null;

                if (!updateModel)
                {
                    var existingCalendar = Calendars?.FirstOrDefault(x => x.Level == user.Level);
                    // A rebuild is needed when the user's level has no calendar, or its calendar
                    // has no model or no tests.
                    if (
                        existingCalendar == null ||
                        existingCalendar.Model == null ||
                        existingCalendar.Model.HasTests == false)
                    {
                        updateModel = true;
                    }
                    else
                    {
                        // Check for new tests in the server.
                        var calendarResponse = await BradarexApp.Me.Server.GetCalendar(existingCalendar.Level);
                        if (calendarResponse.HasError)
                            return;

                        // A newer latest date on the server means new tests exist and triggers a
                        // rebuild, while equal dates keep the current calendars. Max throws on an
                        // empty sequence, so a server calendar without tests ends up in the catch
                        // block.
                        var localDate = existingCalendar.Model.Tests.Max(x => x.Date);
                        var serverDate = calendarResponse.Model.Tests.Max(x => x.Date);
                        if (serverDate > localDate)
                            updateModel = true;

                    }
                }


                if (updateModel)
                {
                    // A fresh, empty model runs ModelChanged, which recreates every Calendar and
                    // so starts a new download for each level.
                    await SetModel(new Models.CalendarList());
                }
                else
                {
                    var calendar = Calendars?.FirstOrDefault(x => x.Level == user.Level)?.Model;
                    // With nothing new, the calendar already loaded for the user's level may open
                    // its latest test.
                    await openLatestTestIfRequested(calendar);
                }
            }
            catch (Exception)
            {
                throwCounter++;
            }

            // An exception thrown before a rebuild was decided falls back to rebuilding
            // everything. If the rebuild itself was already under way, no second attempt is made.
            if ((throwCounter > 0) && !updateModel)
            {
                await SetModel(new Models.CalendarList());
            }

        }



        /// <summary>
        /// Assign event handlers to this view model.
        /// To remove the handlers call the method again but set subscribe to false.
        /// </summary>
        public override void SetEvents(bool subscribe)
        {
            base.SetEvents(subscribe);

            // Render events drive the tutorials, and day clicks open tests.
            CalendarRenderedEvent.Set(subscribe, calendarRendered);

            DayClickedEvent.Set(subscribe, dayTapped);
        }

        /// <summary>
        /// Clear all the calendars.
        /// </summary>
        internal void Clear()
        {
            Calendars.Clear();
        }

        protected override async Task ModelChanged()
        {
            await base.ModelChanged();

            var user = await BradarexApp.Me.Database.GetUser();

            var settings = await BradarexApp.Me.GetServerSettings();

            Calendars.Clear();
            // Each level from the server settings gets a new calendar that uses the current app
            // order setting.
            foreach (var level in settings.Levels)
            {
                var model = new Models.Calendar()
                {
                    Level = level.Number,
                    Order = BradarexApp.Me.AppSettings.CalendarOrder
                };

                var viewModel = new Calendar();
                // Subscribed before SetModel, because SetModel starts the download and Calendar
                // invokes CalendarDownloaded without a null check when it finishes.
                viewModel.CalendarDownloaded += onCalendarDownloaded;
                await viewModel.SetModel(model);
                Calendars.Add(viewModel);

                if (level.Number == user.Level)
                    SelectedCalendar = viewModel;
            }
        }

        private async void onCalendarDownloaded(Models.Calendar calendar, bool fromPullDownToRefresh)
        {
            // Only downloads not caused by pull-down-to-refresh may jump to the latest test, so
            // refreshing never opens one.
            if (!fromPullDownToRefresh)
                await openLatestTestIfRequested(calendar);
        }

        private async Task openLatestTestIfRequested(Models.Calendar calendar)
        {
            if (calendar == null)
                return;

            // Jumps only when the setting is on and every tutorial in TutorialIDs has been shown,
            // so the jump never competes with a tutorial.
            if (BradarexApp.Me.AppSettings.GoToLatestTestOnStartup && BradarexApp.Me.AppSettings.AllDialogsShown(TutorialIDs))
            {
                var user = await BradarexApp.Me.Database.GetUser();
                if (user == null)
                    return;

                // Calendars of every level download and report here, but only the user's own level
                // counts.
                if (calendar.Level != user.Level)
                    return;

                var latestTest = calendar.Tests.OrderByDescending(x => x.Date).FirstOrDefault();
                if (latestTest == null)
                    return;

                // A latest test that is already done is not reopened. Otherwise the event reaches
                // dayTapped just like a real tap.
                if (latestTest.IsDone == false)
                    await DayClickedEvent.Fire(this, new DayClickedEventArgs(latestTest));
            }
        }

        /// <summary>
        /// Execute the next tutorial.
        /// </summary>
        private async Task calendarRendered(object sender, CalendarEventArgs args)
        {
            lock (myLock)
                calendarsRenderedCounter++;

            // Example: with three levels, the third render makes the counter equal Calendars.Count
            // and the tutorials are shown. Later renders push the counter past the count and do
            // not show them again.
            if (calendarsRenderedCounter == Calendars.Count)
                await BradarexApp.Me.ShowTutorial(TutorialIDs);
        }

        private async Task dayTapped(object sender, DayClickedEventArgs args)
        {
            // Taps made while another action runs are ignored.
            if (IsBusy == false)
            {
                await Execute(() => _dayTapped(args.Test));
            }
        }

        /// <summary>
        /// Get the test model from the server. Note that we need
        /// to execute asynchrounosly, so that the popup is actually shown.
        /// </summary>
        private async Task _dayTapped(Models.Test test)
        {
            if (test.IsDone)
            {
                // A test that is already done is reloaded only if the user confirms in the dialog.
                await BradarexApp.Me.ShowRemovableDialog(Models.RemovableDialog.CreateTestAlreadyDoneDialog(test), async decision =>
                {
                    if (decision)
                        await loadTest(test);
                });
            }
            else
                await loadTest(test);
        }

        private async Task loadTest(Models.Test model)
        {
            // Fetches the test under a loading popup with the loading text, shows it on success,
            // and hands failures to ShowError.
            await RequestWithPopup<TestResponse, Models.Test>(Strings.loading_test,
                () => BradarexApp.Me.Server.GetTest(model),
                test => BradarexApp.Me.ShowTest(test),
                ShowError);

            try
            {

                var parameters = new Dictionary<string, string>()
                {
                    { "Level", model.Level.ToString() }
                };

                if (model.IsDone)
                    parameters.Add("Redo", "Yes");

                // Records the start with the level and a Redo flag for done tests. Any exception
                // from tracking is swallowed, so it cannot affect loading the test.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Test Started", parameters);

            }
            catch { }

        }
    }
}
