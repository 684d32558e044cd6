/*
 * View model for a form whose fields come from its model. When the model changes, it builds one
 * field view model per model field. The submit command validates the fields in order, collects the
 * non-blank values keyed by field ID and sends them to the server for the form's type. On success
 * it raises type-specific events, may show the server's message, and then pops the current page.
 */
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net;
using CalroLio.Bradarex.Library.Net.Responses;
using CalroLio.Bradarex.Library.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;

namespace CalroLio.Bradarex.Library.ViewModels.Forms
{
    public class Form : ViewModel<Models.Form>
    {
        public ObservableCollection<FormField> Fields { get; } = new ObservableCollection<FormField>();

        public string Title => Model.Title;
        public string Message => Model.Message;
        public string ButtonText => Model.ButtonText;

        private RelayCommand submitCommand;
        /// <summary>
        /// Created lazily on first access; the command reports that it cannot execute while IsBusy
        /// is true.
        /// </summary>
        public RelayCommand SubmitCommand => submitCommand ?? (submitCommand = new AsyncRelayCommand(submit, () => !IsBusy, this));

        protected override async Task ModelChanged()
        {
            await base.ModelChanged();
            // Rebuilds Fields from Model.Fields through the field factory, which picks the
            // concrete field class by the model's type string.
            await this.FillObservableCollection<FormField, CalroLio.Bradarex.Library.Models.FormField>(Fields, Model.Fields, model => FormField.CreateViewModel(model, this));
        }

        private async Task submit()
        {
            await Execute(_submit);
        }

        private async Task _submit()
        {
            // Validation stops at the first field that fails, so at most one error popup is shown
            // and no request is sent.
            foreach (FormField field in Fields)
            {
                if (!await field.CheckValidity()) return;
            }

            Dictionary<int, string> values = new Dictionary<int, string>();
            // Blank or whitespace-only values are left out of the request rather than sent as
            // empty strings; two fields with the same FieldID would make Dictionary.Add throw.
            foreach (FormField field in Fields.Where(x => x.HasValue))
            {
                string value = field.Model.Value;

                // Password values are hashed before they are put into the request; the model keeps
                // the plain value, which is what MustMatch comparisons use.
                if (field.Model.Type == PasswordField.TYPE)
                {
                    value = Server.HashPassword(value);
                }

                values.Add(field.Model.FieldID, value);
            }

            // Success goes to onResponseSuccessful and failure to ShowError;
            // CancellationToken.None means the request cannot be cancelled from here.
            await this.RequestWithPopup<MessageResponse, Models.Messages.Message>(getLoadingText(), () => BradarexApp.Me.Server.SubmitForm(Model.Type, values, CancellationToken.None), onResponseSuccessful, ShowError);
        }

        private async Task onResponseSuccessful(Models.Messages.Message message)
        {
            bool showMessage = false;

            // ChangeNickname raises its event without a popup, ChangePassword raises its event and
            // shows the message, Registration only shows the message, and any other type does
            // neither.
            switch (Model.Type)
            {
                case FormType.ChangeNickname:
                    await AsyncEvent<NicknameChangedEvent, NicknameChangedEventArgs>.Fire(this, new NicknameChangedEventArgs(message.ExtraValue));
                    break;

                case FormType.ChangePassword:
                    await AsyncEvent<PasswordChangedEvent, PasswordChangedEventArgs>.Fire(this, new PasswordChangedEventArgs(message.ExtraValue));
                    showMessage = true;
                    break;

                case FormType.Registration:
                    showMessage = true;
                    break;
            }

            if (showMessage)
            {
                await AsyncEvent<PopupEvent, PopupEventArgs, bool>.Fire(this, new PopupEventArgs() { Message = message.Text });
            }

            // Runs for every form type, after any popup has been awaited; whether the pop is
            // animated follows the platform's animation setting.
            await Navigation.PopAsync(DependencyService.Get<IAnimationsChecker>().AreAnimationsEnabled);
        }

        private string getLoadingText()
        {
            // Form types without their own text fall back to the general loading text.
            switch (Model.Type)
            {
                case FormType.ChangeNickname:
                    return Strings.loading_changename;

                case FormType.ChangePassword:
                    return Strings.loading_changepassword;

                case FormType.Registration:
                    return Strings.loading_register;

                default:
                    return Strings.loading_general;
            }
        }
    }
}
