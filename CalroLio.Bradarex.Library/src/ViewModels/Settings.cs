/*
 * Backs the settings page: it shows the stored user's account data and the server's level names,
 * sends each switch change to the server before storing it locally, and runs the dialogs for
 * level, calendar order and tips. ModelChanged loads the user and the server settings before the
 * base runs; afterwards UserChangedEvent replaces the user, while the nickname and password events
 * write into the stored user. Every command is disabled while IsBusy is set and is checked again
 * whenever this view model raises PropertyChanged.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Responses;
using CalroLio.Bradarex.Library.Resources;

namespace CalroLio.Bradarex.Library.ViewModels
{
    /// <summary>
    /// The settings page: the account (nickname, password, level), the calendar, the messages
    /// the user receives, resetting the tips and stopping the account.
    /// </summary>
    public class Settings : ViewModel<Resources.Settings>
    {
        #region Properties
        /// <summary>
        /// Null before ModelChanged and after a logout; every getter below then gives null or false
        /// instead of throwing.
        /// </summary>
        private User user;
        /// <summary>
        /// Supplies the level names for Level and changeLevel; set only in ModelChanged, so
        /// changeLevel needs it loaded.
        /// </summary>
        private ServerSettings serverSettings;

        public string Nickname
        {
            get
            {
                return user?.Nickname;
            }
        }

        public string EmailAddress
        {
            get
            {
                return user?.EmailAddress;
            }
        }

        public string Level
        {
            get
            {
                // Finds the level whose Number equals the user's level; no settings, no user or no
                // match all give null. Example: user level 2 with levels 1, 2 and 3 gives the
                // MediumName of level 2.
                return serverSettings?.Levels.Find(x => x.Number == user?.Level)?.MediumName;
            }
        }

        public bool GoToLatestTestOnStartup
        {
            get
            {
                return Model.GoToLatestTestOnStartup;
            }
            set
            {
                // Changes only the local settings model; no server request is made for this
                // option.
                Model.GoToLatestTestOnStartup = value;
                NotifyPropertyChanged(nameof(GoToLatestTestOnStartup));
            }
        }

        public string CalendarOrderText
        {
            get
            {
                // The enum value indexes the text array, so CalendarOrder's values must run 0 to 3
                // in the same order as getCalendarOrderTexts. Example: value 1 gives
                // Strings.settings_calendar_order_asc_desc.
                return getCalendarOrderTexts()[(int)Model.CalendarOrder];
            }
        }

        public bool ReceiveEmails
        {
            get
            {
                // Reads false while no user is loaded, so the switch shows off until a user
                // arrives.
                return user != null && user.ReceiveEmails;
            }
            set
            {
                // The getter's current value goes in as the old value, and the lambdas capture the
                // new value, so the server call and the database update use the same value. The
                // server is asked first; the stored user changes only after it succeeds.
                changeSetting(nameof(ReceiveEmails), ReceiveEmails, value, Strings.loading_changeemail,
                    () => BradarexApp.Me.Server.EnableOrDisableEmails(value, CancellationToken.None),
                    () => BradarexApp.Me.Database.UpdateUser(x => x.ReceiveEmails = value));
            }
        }

        public bool ReceiveNotifications
        {
            get
            {
                return user != null && user.ReceiveNotifications;
            }
            set
            {
                // Same flow as ReceiveEmails, with the general loading text and the notifications
                // server call.
                changeSetting(nameof(ReceiveNotifications), ReceiveNotifications, value, Strings.loading_general,
                    () => BradarexApp.Me.Server.EnableOrDisableNotifications(value, CancellationToken.None),
                    () => BradarexApp.Me.Database.UpdateUser(x => x.ReceiveNotifications = value));
            }
        }

        public bool NotificationSound
        {
            get
            {
                return user != null && user.NotificationSound;
            }
            set
            {
                // Same flow; only the server call and the stored field differ.
                changeSetting(nameof(NotificationSound), NotificationSound, value, Strings.loading_general,
                    () => BradarexApp.Me.Server.ChangeNotificationSoundSetting(value, CancellationToken.None),
                    () => BradarexApp.Me.Database.UpdateUser(x => x.NotificationSound = value));
            }
        }

        /// <summary>
        /// The login answer has no vibration setting, so it is only known after it was changed here.
        /// </summary>
        public bool NotificationVibration
        {
            get
            {
                return user != null && user.NotificationVibration;
            }
            set
            {
                // Same flow; only the server call and the stored field differ.
                changeSetting(nameof(NotificationVibration), NotificationVibration, value, Strings.loading_general,
                    () => BradarexApp.Me.Server.ChangeNotificationVibrationSetting(value, CancellationToken.None),
                    () => BradarexApp.Me.Database.UpdateUser(x => x.NotificationVibration = value));
            }
        }

        /// <summary>
        /// The login answer has no light setting, so it is only known after it was changed here.
        /// </summary>
        public bool NotificationLight
        {
            get
            {
                return user != null && user.NotificationLight;
            }
            set
            {
                // Same flow; only the server call and the stored field differ.
                changeSetting(nameof(NotificationLight), NotificationLight, value, Strings.loading_general,
                    () => BradarexApp.Me.Server.ChangeNotificationLightSetting(value, CancellationToken.None),
                    () => BradarexApp.Me.Database.UpdateUser(x => x.NotificationLight = value));
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each command is created on first read and reused, so a binding keeps one instance whose
        /// can-execute it can follow.
        /// </summary>
        private RelayCommand changeNicknameCommand;
        public RelayCommand ChangeNicknameCommand
        {
            get
            {
                // Shows the general loading text while the nickname form is downloaded.
                return changeNicknameCommand ?? (changeNicknameCommand = new AsyncRelayCommand(() => DownloadFormWithPopup(Strings.loading_general, FormType.ChangeNickname), () => !IsBusy, this));
            }
        }

        private RelayCommand changePasswordCommand;
        public RelayCommand ChangePasswordCommand
        {
            get
            {
                return changePasswordCommand ?? (changePasswordCommand = new AsyncRelayCommand(() => DownloadFormWithPopup(Strings.loading_general, FormType.ChangePassword), () => !IsBusy, this));
            }
        }

        private RelayCommand changeLevelCommand;
        public RelayCommand ChangeLevelCommand
        {
            get
            {
                return changeLevelCommand ?? (changeLevelCommand = new AsyncRelayCommand(() => Execute(changeLevel), () => !IsBusy, this));
            }
        }

        private RelayCommand changeCalendarOrderCommand;
        public RelayCommand ChangeCalendarOrderCommand
        {
            get
            {
                return changeCalendarOrderCommand ?? (changeCalendarOrderCommand = new AsyncRelayCommand(() => Execute(changeCalendarOrder), () => !IsBusy, this));
            }
        }

        private RelayCommand resetTutorialsCommand;
        public RelayCommand ResetTutorialsCommand
        {
            get
            {
                return resetTutorialsCommand ?? (resetTutorialsCommand = new AsyncRelayCommand(() => Execute(resetTutorials), () => !IsBusy, this));
            }
        }

        private RelayCommand stopAccountCommand;
        public RelayCommand StopAccountCommand
        {
            get
            {
                // Opens the website's unsubscribe page rather than sending a stop request.
                return stopAccountCommand ?? (stopAccountCommand = new AsyncRelayCommand(() => Execute(() => BradarexApp.Me.Server.OpenBradarexWebsite(Net.Server.WebsitePages.Unsubscribe)), () => !IsBusy, this));
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Pass true to subscribe and false to unsubscribe; the base events are set first, then the
        /// three handlers here, all with the same flag.
        /// </summary>
        public override void SetEvents(bool subscribe)
        {
            base.SetEvents(subscribe);

            AsyncEvent<UserChangedEvent, UserChangedEventArgs>.Set(subscribe, userChanged);
            AsyncEvent<NicknameChangedEvent, NicknameChangedEventArgs>.Set(subscribe, nicknameChanged);
            AsyncEvent<PasswordChangedEvent, PasswordChangedEventArgs>.Set(subscribe, passwordChanged);
        }

        private async Task userChanged(object sender, UserChangedEventArgs e)
        {
            // A null user after a logout clears the account texts and shows every switch as off.
            user = e.User;
            // Level is raised too, because it depends on the user's level number.
            NotifyPropertyChanged(nameof(Nickname), nameof(EmailAddress), nameof(Level), nameof(ReceiveEmails), nameof(ReceiveNotifications), nameof(NotificationSound), nameof(NotificationVibration), nameof(NotificationLight));
        }

        /// <summary>
        /// The stored user keeps the new nickname, so it stays after the next user change.
        /// </summary>
        private async Task nicknameChanged(object sender, NicknameChangedEventArgs e)
        {
            await BradarexApp.Me.Database.UpdateUser(x => x.Nickname = e.Nickname);
        }

        /// <summary>
        /// The form sent the new password hashed, and the server returns that hash; the stored
        /// user needs it for the next automatic login.
        /// </summary>
        private async Task passwordChanged(object sender, PasswordChangedEventArgs e)
        {
            await BradarexApp.Me.Database.UpdateUser(x => x.PasswordHashed = e.Password);
        }
        #endregion

        #region Methodes
        protected override async Task ModelChanged()
        {
            // Both loads finish before base.ModelChanged runs, so the base already sees the user
            // and the server settings.
            user = await BradarexApp.Me.Database.GetUser();
            serverSettings = await BradarexApp.Me.GetServerSettings();

            await base.ModelChanged();
        }

        /// <summary>
        /// The texts in the order of the CalendarOrder values.
        /// </summary>
        private string[] getCalendarOrderTexts()
        {
            // Rebuilt on each call from Strings, so the texts follow the current culture;
            // changeCalendarOrder matches the chosen button against this same array.
            return new[]
            {
                Strings.settings_calendar_order_asc_asc,
                Strings.settings_calendar_order_asc_desc,
                Strings.settings_calendar_order_desc_asc,
                Strings.settings_calendar_order_desc_desc
            };
        }

        /// <summary>
        /// Sends a changed setting to the server. A switch also writes back the value it was just
        /// given, which is no change. On failure the property is raised again, so the switch
        /// returns to the kept value.
        /// </summary>
        private async void changeSetting(string property, bool oldValue, bool newValue, string loadingText, Func<Task<MessageResponse>> serverRequest, Func<Task> onSuccess)
        {
            if (newValue == oldValue)
            {
                return;
            }

            // The method is async void, so the setter returns at once and never sees the outcome.
            // Both branches raise the property again, so the switch rereads the getter once the
            // request is done.
            await RequestWithPopup<MessageResponse, Models.Messages.Message>(loadingText, serverRequest,
                async message =>
                {
                    // Stored locally only after the server accepted the change.
                    await onSuccess();
                    NotifyPropertyChanged(property);
                },
                async error =>
                {
                    await ShowError(error);
                    NotifyPropertyChanged(property);
                });
        }

        private async Task changeLevel()
        {
            // Sorted by Number so the sheet lists the levels from lowest to highest;
            // serverSettings must already be loaded.
            var levels = serverSettings.Levels.OrderBy(x => x.Number).ToList();

            // The buttons are the medium names, so the answer is mapped back to a level by name;
            // if two levels share a name, the lower-numbered one is taken.
            string choice = await AsyncEvent<ActionSheetEvent, ActionSheetEventArgs, string>.Fire(this, new ActionSheetEventArgs
            {
                Title = Strings.dialog_changelevel_title,
                Cancel = Strings.button_cancel,
                Buttons = levels.Select(x => x.MediumName).ToArray()
            });

            // Cancel, or no answer, matches no level.
            LevelDescription level = levels.FirstOrDefault(x => x.MediumName == choice);
            if (level == null)
            {
                return;
            }

            // The server changes the level first; only on success is the stored user updated, the
            // server's message shown as a confirmation and the calendar page opened, in that
            // order. On failure ShowError reports it and nothing is stored.
            await RequestWithPopup<MessageResponse, Models.Messages.Message>(Strings.loading_changelevel,
                () => BradarexApp.Me.Server.ChangeLevel(level.Number, CancellationToken.None),
                async message =>
                {
                    await BradarexApp.Me.Database.UpdateUser(x => x.Level = level.Number);
                    await AsyncEvent<PopupEvent, PopupEventArgs, bool>.Fire(this, new PopupEventArgs
                    {
                        Title = Strings.dialog_confirmation_title,
                        Message = message.Text,
                        Cancel = Strings.button_ok
                    });
                    await BradarexApp.Me.ShowCalendarPage();
                },
                ShowError);
        }

        private async Task changeCalendarOrder()
        {
            string[] orders = getCalendarOrderTexts();

            string choice = await AsyncEvent<ActionSheetEvent, ActionSheetEventArgs, string>.Fire(this, new ActionSheetEventArgs
            {
                Title = Strings.settings_calendar_order_title,
                Cancel = Strings.button_cancel,
                Buttons = orders
            });

            // Cancel or no answer gives -1 and leaves the order unchanged. Example: the third text
            // gives index 2, which becomes the third CalendarOrder value.
            int index = Array.IndexOf(orders, choice);
            if (index < 0)
            {
                return;
            }

            // Kept in the local settings model only; no server request is made.
            Model.CalendarOrder = (Models.Calendar.CalendarOrder)index;
            NotifyPropertyChanged(nameof(CalendarOrderText));

            // Not awaited: each calendar fades its days out and in again, which takes a while.
            CalendarOrderChangedEvent.FireAndForget(this, new CalendarOrderChangedEventArgs());
        }

        /// <summary>
        /// Asks first; then all tips and removable dialogs show again.
        /// </summary>
        private async Task resetTutorials()
        {
            bool reset = await AsyncEvent<PopupEvent, PopupEventArgs, bool>.Fire(this, new PopupEventArgs
            {
                Title = Strings.dialog_reset_tutorials_title,
                Message = Strings.dialog_reset_tutorials_content,
                Accept = Strings.button_yes,
                Cancel = Strings.button_no
            });

            // A true answer resets; any other answer leaves the tips as they are.
            if (reset)
            {
                Model.ResetRemovableDialogs();
            }
        }
        #endregion
    }
}
