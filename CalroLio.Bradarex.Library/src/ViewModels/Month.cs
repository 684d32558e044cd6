/*
 * Splits a month's tests into Week view models grouped by week number. These are rebuilt whenever
 * the model changes and sorted by the app's week order setting.
 */
using CalroLio.Bradarex.Library.Extensions;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.ViewModels
{
    public class Month : ViewModel<Models.Month>
    {
        private bool startAnimation;

        public ObservableCollection<Week> Weeks { get; } = new ObservableCollection<Week>();

        public string Name => Model.Name;

        public bool StartAnimation
        {
            get => startAnimation;
            set => Set(ref startAnimation, value);
        }

        protected override async Task ModelChanged()
        {
            await base.ModelChanged();

            // Old weeks drop their event handlers before they are discarded, so they stop
            // reacting.
            foreach (var w in Weeks)
                w.SetEvents(false);

            Weeks.Clear();

            // Tests with the same GetWeekNumber value share a week, and that key becomes its
            // Number.
            var weeks = from test in Model.Tests
                        group test by test.Date.GetWeekNumber();

            foreach (var week in weeks)
            {
                var weekModel = new Models.Week() { Number = week.Key };
                foreach (var test in from t in week select t)
                    weekModel.Tests.Add(test);

                var viewModel = new Week();
                await viewModel.SetModel(weekModel);
                Weeks.Add(viewModel);
            }

            // The order setting is read on every rebuild, so a rebuild after the setting changes
            // applies the new order.
            Weeks.Sort((a, b) => { return (BradarexApp.Me.AppSettings.CalendarOrderHasWeeksDescending) ? b.CompareTo(a) : a.CompareTo(b); });
        }
    }
}
