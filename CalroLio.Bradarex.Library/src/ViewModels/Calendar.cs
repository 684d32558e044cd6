using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Models.Messages;
using CalroLio.Bradarex.Library.Net.Responses;
using CalroLio.Bradarex.Library.Resources;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.ViewModels
{
    /// <summary>
    /// ViewModel for the <see cref="Pages.CalendarPage"/>.
    /// </summary>
    public class Calendar : ViewModel<Models.Calendar>
    {
        /// <summary>
        /// Raised after a successful download; the flag lets listeners skip work that only belongs
        /// to a normal load, such as opening the latest test.
        /// </summary>
        public delegate void CalendarDownloadedHandler(Models.Calendar calendar, bool fromPullDownToRefresh);
        public event CalendarDownloadedHandler CalendarDownloaded;

        private string title;
        private AsyncRelayCommand refreshCommand;

        private bool isRefreshing;
        private bool showNoTestMessage;

        /// <summary>
        /// The text displayed in the navigation bar of the calendar page.
        /// </summary>
        public string Title
        {
            get => title;
            set => Set(ref title, value);
        }

        /// <summary>
        /// The icon displayed before the <see cref="Title"/> on iOS only.
        /// </summary>
        public string Icon
        {
            get
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    if (Model != null)
                        return $"icon_level{Model.Level}.png";
                    else
                        return null;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// The level of the entire calendar, not a single test.
        /// </summary>
        public int Level => (Model == null) ? 0 : Model.Level;

        /// <summary>
        /// Is the calendar rendered at least once.
        /// </summary>
        internal bool IsRendered { get; private set; }

        /// <summary>
        /// Command for refreshing the calendar via a pull-down.
        /// </summary>
        public AsyncRelayCommand RefreshCommand
        {
            // Created once on first access; the can-execute check blocks a second pull-down while
            // IsRefreshing is still true.
            get => refreshCommand ?? (refreshCommand = new AsyncRelayCommand(
                () => Execute(() => _download(true)),
                () => !IsRefreshing,
                this));
        }

        /// <summary>
        /// Is the pull-down-to-refresh busy "refreshing"?
        /// </summary>
        public bool IsRefreshing
        {
            get => isRefreshing;
            set => Set(ref isRefreshing, value);
        }

        protected override bool HasBanner => true;

        /// <summary>
        /// Message to display when there are no tests.
        /// </summary>
        public string NoTestMessage
        {
            get
            {
                // The day number is mapped back to a DayOfWeek so the culture can supply the
                // localized day name.
                var dayOfWeek = DateTimeExtensions.GetDayOfWeekFromNumber(DateTime.Now.GetDayOfWeekNumber());
                var day = CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(dayOfWeek);

                return String.Format(Strings.no_test_message, day);
            }
        }

        /// <summary>
        /// Show the <see cref="NoTestMessage"/>.
        /// </summary>
        public bool ShowNoTestMessage
        {
            get => showNoTestMessage;
            set
            {
                // NoTestMessage depends on the current date, so it is re-announced each time the
                // notice is turned on.
                Set(ref showNoTestMessage, value);

                if (value == true)
                    NotifyPropertyChanged(nameof(NoTestMessage));
            }
        }

        /// <summary>
        /// A <see cref="Models.Month"/> contains several <see cref="ViewModels.Week"/> objects.
        /// </summary>
        public ObservableCollection<Month> Months { get; private set; } = new ObservableCollection<Month>();

        /// <summary>
        /// The fade time for days when transition through the months of a calendar.
        /// </summary>
        private const int DAY_FADE_TIME = 50;

        /// <summary>
        /// Assign event handlers to this view model.
        /// To remove the handlers call the method again but set subscribe to false.
        /// </summary>
        public override void SetEvents(bool subscribe)
        {
            base.SetEvents(subscribe);

            // A change of calendar order only rebuilds the layout from the current model; nothing
            // is downloaded again.
            CalendarOrderChangedEvent.Set(subscribe, onCalendarOrderChanged);
        }

        /// <summary>
        /// Download the calendar async
        /// </summary>
        internal async void DownloadAsync()
        {
            // Returns void so it can be started from ModelChanged without awaiting; failures are
            // left to Execute.
            await Execute(() => _download(false));
        }

        private async Task _download(bool fromPullDownToRefresh)
        {
            CalendarResponse response = await BradarexApp.Me.Server.GetCalendar(Level);
            if (response.HasError)
            {
                Error = response.Error;
                // An unknown server error is swapped for the calendar-specific error so the user
                // sees a meaningful message.
                if (Error.MessageID == Error.Unknown().MessageID)
                    Error = CalroLio.Bradarex.Library.Models.Messages.Error.FailedToGetCalendar();

                // Old months are cleared so a failed refresh never leaves stale tests shown next
                // to the error.
                Months.Clear();
                IsRefreshing = false;
            }
            else
            {
                // SetModel runs ModelChanged, which rebuilds the layout once the model has tests,
                // before listeners hear of the download.
                await SetModel(response.Model);
                Error = null;

                // Invoked without a null check, so at least one handler must be attached before a
                // download completes.
                CalendarDownloaded.Invoke(Model, fromPullDownToRefresh);
            }
        }

        private async void RefreshLayoutAsync()
        {
            await Execute(refreshLayout);
        }

        private async Task refreshLayout()
        {
            // IsRendered stays false for the whole fade-out, rebuild and fade-in, so callers can
            // tell a layout is in progress.
            IsRendered = false;

            await animate(false);
            await updateModels();
            await animate(true);

            IsRendered = true;
        }

        protected override async Task ModelChanged()
        {
            await base.ModelChanged();

            var settings = await BradarexApp.Me.GetServerSettings();
            // Title stays null when the settings or the matching level are missing.
            Title = settings?.Levels?.Find(x => x.Number == Model.Level)?.MediumName;

            // The notice only shows when tests exist but none falls on today; an empty calendar
            // shows no notice.
            ShowNoTestMessage = Model.HasTests && !Model.IsThereATestToday();

            // An empty model triggers a download, whose result comes back through SetModel while
            // the download is still busy, so it lands in the other branch even when it is empty.
            if (!Model.HasTests && !IsBusy)
                DownloadAsync();
            else
                RefreshLayoutAsync();
        }

        private async Task updateModels()
        {
            // Handlers on the old months are removed before clearing, so discarded view models
            // stop receiving events.
            foreach (var m in Months)
                m.SetEvents(false);

            Months.Clear();

            // Tests are grouped by month number only, so the same month in different years ends up
            // in one group.
            var months = from test in Model.Tests
                         group test by test.Date.Month;

            foreach (var month in months)
            {
                var monthModel = new Models.Month();
                foreach (var test in month)
                    monthModel.Tests.Add(test);

                var viewModel = new Month();
                await viewModel.SetModel(monthModel);

                Months.Add(viewModel);
            }

            // Sorted after all months are built so that one comparison decides the order for the
            // whole list.
            Months.Sort((a, b) => { return (BradarexApp.Me.AppSettings.CalendarOrderHasWeeksDescending) ? b.CompareTo(a) : a.CompareTo(b); });

            // Let the outside world know.
            await CalendarRenderedEvent.Fire(this, new CalendarEventArgs() { Calendar = Model });
        }

        /// <summary>
        /// Set all the month models to fade/appear on a transition between
        /// days of the week of a calendar.
        /// </summary>
        private async Task animate(bool fadeIn)
        {
            foreach (var month in Months)
            {
                month.StartAnimation = fadeIn;
                foreach (var week in month.Weeks)
                {
                    foreach (var day in week.Days)
                    {
                        // Each day waits 50 ms before its turn, giving a staggered fade; 30 days
                        // take about 1.5 s.
                        await Task.Delay(DAY_FADE_TIME);
                        day.StartAnimation = fadeIn;
                    }
                }
            }

            // A fixed pause after the last day lets its animation finish before the next step
            // starts.
            await Task.Delay(300);
        }

        private async Task onCalendarOrderChanged(object sender, CalendarOrderChangedEventArgs e)
        {
            await Execute(refreshLayout);
        }
    }
}
