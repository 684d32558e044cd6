/*
 * Runs the tutorial popup. ModelChanged builds one view model per tutorial, numbers their titles,
 * marks the last one and opens on the first tutorial not yet recorded as shown. Moving
 * CurrentIndex moves the IsCurrent flag. Reaching the last screen enables CloseCommand, which
 * records every tutorial as shown and closes the popup.
 */
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Resources;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.ViewModels
{
    internal class TutorialList : ViewModel<Models.TutorialList>
    {
        #region Variables

        private int currentIndex;
        private bool hasShownLastTutorial;

        private RelayCommand closeCommand;

        #endregion

        #region Properties

        public int CurrentIndex
        {
            get
            {
                return currentIndex;
            }
            // For example, with three tutorials, setting 2 leaves only the third IsCurrent and
            // sets HasShownLastTutorial.
            set
            {
                currentIndex = value;
                for (int i = 0; i < Tutorials.Count; i++)
                {
                    Tutorials[i].IsCurrent = (i == currentIndex);
                }

                if (currentIndex == Tutorials.Count - 1)
                {
                    HasShownLastTutorial = true;
                }

                NotifyPropertyChanged(nameof(CurrentIndex));
            }
        }

        /// <summary>
        /// Only ever set to true, so once the last screen is reached, closing stays allowed even
        /// after swiping back.
        /// </summary>
        public bool HasShownLastTutorial
        {
            get
            {
                return hasShownLastTutorial;
            }
            private set
            {
                hasShownLastTutorial = value;
                NotifyPropertyChanged(nameof(HasShownLastTutorial));
            }
        }

        public ObservableCollection<Tutorial> Tutorials { get; } = new ObservableCollection<Tutorial>();

        public bool HasMultipleScreens
        {
            get
            {
                return Tutorials.Count > 1;
            }
        }

        #endregion

        #region Commands

        public RelayCommand CloseCommand
        {
            // Closing is allowed only after the last screen has been shown.
            get { return (closeCommand ?? (closeCommand = new AsyncRelayCommand(Close, () => (!IsBusy && HasShownLastTutorial), this))); }
        }

        #endregion

        #region Overrides

        protected override async Task ModelChanged()
        {
            await base.ModelChanged();
            await this.FillObservableCollection(Tutorials, Model.Tutorials);
            NotifyPropertyChanged(nameof(HasMultipleScreens));
            for (int i = 0; i < Tutorials.Count; i++)
            {
                // Numbers are 1-based: the second of three tutorials is formatted with 2 and 3.
                Tutorials[i].Title = string.Format(Strings.tutorial_title, i + 1, Tutorials.Count);
            }

            for (int i = 0; i < Tutorials.Count - 1; i++)
            {
                Tutorials[i].IsNotLastInList = true;
            }
            Tutorials[Tutorials.Count - 1].IsNotLastInList = false;

            // Falls back to the first screen when every tutorial was shown before. With a single
            // tutorial this index is also the last one, so Close is enabled at once.
            CurrentIndex = 0;
            for (int i = 0; i < Tutorials.Count; i++)
            {
                if (!BradarexApp.Me.AppSettings.IsDialogShown(Tutorials[i].Model.ID))
                {
                    CurrentIndex = i;
                    break;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Records every tutorial in the list as shown, including any skipped because they were
        /// shown before, and then closes the popup.
        /// </summary>
        private async Task Close()
        {
            foreach (Tutorial tutorial in this.Tutorials)
            {
                BradarexApp.Me.AppSettings.SetDialogShown(tutorial.Model.ID);
            }

            await BradarexApp.Me.ClosePopup();
        }

        #endregion
    }
}
