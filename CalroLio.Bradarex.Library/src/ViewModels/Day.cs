using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Models;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.ViewModels
{
    /// <summary>
    /// A day is one of the viewmodels of a week.
    /// </summary>
    public class Day : ViewModel<Models.Test>
    {

        private bool startAnimation;
        private RelayCommand clickCommand;

        /// <summary>
        /// Short day name and day-of-month number in the current culture; "%d" gives the day number
        /// alone.
        /// </summary>
        public string Name => Model.Date.ToString("ddd");
        public string Number => Model.Date.ToString("%d");

        public bool Done
        {
            get => Model.IsDone;
            set
            {
                // Writes straight to the shared test model, so every view of this test sees the
                // change.
                Model.IsDone = value;
                NotifyPropertyChanged(nameof(Done));
            }
        }

        /// <summary>
        /// Trigger an animation.
        /// </summary>
        public bool StartAnimation
        {
            get => startAnimation;
            set
            {
                startAnimation = value;
                NotifyPropertyChanged(nameof(StartAnimation));
            }
        }

        public RelayCommand ClickCommand
        {
            get
            {
                // Created once on first access; it can always execute, and taps are filtered by
                // CalendarList.
                clickCommand = clickCommand ?? new AsyncRelayCommand(Tapped, () => true, this);
                return clickCommand;
            }
        }

        /// <summary>
        /// Assign event handlers to this view model.
        /// To remove the handlers call the method again but set subscribe to false.
        /// </summary>
        public override void SetEvents(bool subscribe)
        {
            base.SetEvents(subscribe);

            TestCompletedEvent.Set(subscribe, TestCompleted);
        }

        private void TestCompleted(object sender, TestCompletedEventArgs args)
        {
            // A test is identified by its level and date together; any day matching both is marked
            // done.
            if (Model.Level == args.Level && Model.Date == args.Date)
                Done = true;
        }

        private async Task Tapped()
        {
            await DayClickedEvent.Fire(this, new DayClickedEventArgs(Model));
        }
    }
}
