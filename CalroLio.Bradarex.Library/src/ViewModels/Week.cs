/*
 * Turns each test of a week into a Day view model. After every model change, the days are ordered
 * by the app's days-descending setting.
 */
using CalroLio.Bradarex.Library.Extensions;

using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.ViewModels
{
    public class Week : ViewModel<Models.Week>
    {
        public ObservableCollection<Day> Days { get; } = new ObservableCollection<Day>();
        
        protected override async Task ModelChanged()
        {
            await base.ModelChanged();

            // Old days are unsubscribed first, so discarded days stop marking themselves done on
            // TestCompletedEvent.
            foreach (var d in Days)
                d.SetEvents(false);

            Days.Clear();

            foreach (var day in Model.Tests)
            {
                var viewModel = new Day();
                await viewModel.SetModel(day);
                Days.Add(viewModel);
            }

            Days.Sort((a, b) => { return (BradarexApp.Me.AppSettings.CalendarOrderHasDaysDescending) ? b.CompareTo(a) : a.CompareTo(b); });
        }
    }
}
