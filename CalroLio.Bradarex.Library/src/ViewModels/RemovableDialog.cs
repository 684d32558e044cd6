/*
 * Backs a yes/no popup whose title and content come from the model and which offers a
 * don't-show-again choice. Both commands run Close with their answer. When the box is ticked, the
 * dialog's ID is recorded in the app settings. Then the popup is closed and the constructor's
 * callback receives the answer.
 */
using System;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Events;

namespace CalroLio.Bradarex.Library.ViewModels {

    public class RemovableDialog : ViewModel<Models.RemovableDialog> {

        #region fields

        private bool dontShowAgain;
        /// <summary>
        /// Receives true from YesCommand and false from NoCommand, only after the popup has closed.
        /// </summary>
        Action<bool> onCloseAction;
        AsyncRelayCommand yesCommand;
        AsyncRelayCommand noCommand;

        #endregion

        #region properties

        public string Title { get => Model.Title; }
        public string Content { get => Model.Content; }
        public bool DontShowAgain { get => dontShowAgain; set { dontShowAgain = value; NotifyPropertyChanged(nameof(DontShowAgain));  } }

        #endregion

        public RemovableDialog(Action<bool> onCloseAction) {
            this.onCloseAction = onCloseAction;

            DontShowAgain = false;
        }

        public AsyncRelayCommand YesCommand {
            get { return yesCommand ?? (yesCommand = new AsyncRelayCommand(() => {
                return Close(true);
            }, () => { return !IsBusy; }, this)); }
        }

        public AsyncRelayCommand NoCommand {
            get { return noCommand ?? (noCommand = new AsyncRelayCommand(() => {
                return Close(false);
            }, () => { return !IsBusy; }, this)); }
        }

        private async Task Close(bool decision) {
            if (DontShowAgain) {
                // Recorded before closing, whichever button was pressed.
                BradarexApp.Me.AppSettings.SetDialogShown(Model.ID);
            }
            await BradarexApp.Me.ClosePopup();

            onCloseAction.Invoke(decision);
        }
    }

}
