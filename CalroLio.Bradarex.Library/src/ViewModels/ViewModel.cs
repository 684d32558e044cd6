/*
 * Generic base view model that holds a typed model, raises property change notifications and
 * tracks busy, error and banner state. The constructor calls the SetEvents hook and, when a
 * subclass reports HasBanner, starts a banner download that later sets ShowBanner after a delay.
 * SetModel checks the model's type, stores it and then awaits ModelChanged, which by default
 * re-raises change notifications. Execute wraps async work in IsBusy and sends exceptions to a
 * handler or a generic error popup. RequestWithPopup builds on Execute to show a loading popup
 * around a server request, and CompareTo orders view models by their models.
 */
using System;
using System.Linq;
using System.Reflection;

namespace CalroLio.Bradarex.Library.ViewModels
{
    public abstract class ViewModel<TModel> : Interfaces.IViewModel, Interfaces.INavigate, System.ComponentModel.INotifyPropertyChanged, System.IComparable<ViewModel<TModel>> where TModel : Interfaces.IModel
    {
        #region Properties
        private TModel model;
        /// <summary>
        /// The setter is private, so outside code can change the model only through SetModel, which
        /// also checks its type.
        /// </summary>
        public TModel Model
        {
            get
            {
                return model;
            }
            private set
            {
                Set(ref model, value);
            }
        }

        private Xamarin.Forms.INavigation navigation;
        public Xamarin.Forms.INavigation Navigation
        {
            get
            {
                return navigation;
            }
            set
            {
                Set(ref navigation, value);
            }
        }

        private Models.Messages.Error error = null;
        public Models.Messages.Error Error
        {
            get
            {
                return error;
            }
            set
            {
                // HasError is derived from Error, so the setter raises "Error" and then "HasError"
                // to keep bindings on both in step.
                Set(ref error, value, nameof(Error), nameof(HasError));
            }
        }
        public bool HasError => Error != null;

        private bool isBusy = false;
        /// <summary>
        /// Only Execute changes this: it is true while a wrapped task runs and false again
        /// afterwards.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            private set
            {
                Set(ref isBusy, value);
            }
        }

        private Banner banner;
        public Banner Banner
        {
            get
            {
                return banner;
            }
            set
            {
                Set(ref banner, value);
            }
        }
        /// <summary>
        /// Read by the base constructor before any subclass constructor body runs, so an override
        /// must not depend on state that a subclass constructor sets.
        /// </summary>
        protected virtual bool HasBanner => false;
        
        private bool showBanner = false;
        public bool ShowBanner
        {
            get
            {
                return showBanner;
            }
            set
            {
                Set(ref showBanner, value);
            }
        }
        #endregion

        #region Commands
        Commands.AsyncRelayCommand pageAppearing;
        public Commands.AsyncRelayCommand PageAppearing
        {
            get
            {
                // The command is created on first access and then reused; its can-execute check
                // always returns true.
                return pageAppearing ?? (pageAppearing = new Commands.AsyncRelayCommand(OnAppearing, () => true, this));
            }
        }

        protected virtual async System.Threading.Tasks.Task OnAppearing() { }        
        #endregion

        #region Events
        public System.Guid ID { get; } = System.Guid.NewGuid();
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Hook called with true from the constructor; the base version does nothing.
        /// </summary>
        public virtual void SetEvents(bool subscribe) { }        
        #endregion

        #region Methodes
        public ViewModel()
        {
            // Events are subscribed before the banner download starts.
            SetEvents(subscribe: true);

            if (this.HasBanner && Banner == null)
            {
                // DownloadBanner is async void, so the constructor returns without waiting and
                // Banner and ShowBanner change later.
                DownloadBanner(); 
            }
        }

        /// <summary>
        /// Chaining to the parameterless constructor runs the event and banner setup first; setting
        /// Error afterwards raises both Error and HasError.
        /// </summary>
        public ViewModel(Models.Messages.Error error) : this()
        {
            Error = error;
        }

        public virtual void OnResume()
        {
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// A null model resets Model to default. A model of the wrong type throws before Model
        /// changes, so ModelChanged is not called in that case.
        /// </summary>
        public async System.Threading.Tasks.Task SetModel(Interfaces.IModel model)
        {
            if (model != null)
            {
                if (model is TModel)
                {
                    Model = (TModel)model;
                }
                else
                {
                    throw new Exception($"The model you're settings is a '{model.GetType().Name}', but should be a '{typeof(TModel).Name}'");
                }
            }
            else
            {
                Model = default;
            }

            await ModelChanged();
        }

        protected virtual async System.Threading.Tasks.Task ModelChanged()
        {
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Notifies on every call, even when the value is unchanged. Example: Set(ref error, value,
        /// nameof(Error), nameof(HasError)) assigns the field, raises "Error" from the property
        /// argument, then raises "HasError" from the params list.
        /// </summary>
        protected void Set<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string property = null, params string[] properties)
        {
            field = value;
            NotifyPropertyChanged(property);
            if (properties != null)
            {
                NotifyPropertyChanged(properties);
            }
        }

        private void RaiseAllPropertiesChanged()
        {
            // DeclaredProperties lists only properties declared on the runtime type itself, so
            // base properties such as Model or IsBusy are not included.
            var properties = GetType().GetTypeInfo().DeclaredProperties.Select(x => x.Name).ToArray();
            NotifyPropertyChanged(properties);
        }

        protected System.Threading.Tasks.Task FillObservableCollection<TItemViewModel, TItemModel>(System.Collections.ObjectModel.ObservableCollection<TItemViewModel> viewModels, System.Collections.Generic.IEnumerable<TItemModel> models) where TItemViewModel : ViewModel<TItemModel> where TItemModel : Models.Model
        {
            return FillObservableCollection(viewModels, models, async model =>
            {
                // Each item view model is built through its parameterless constructor; a type
                // without one makes Activator throw.
                var viewmodel = (TItemViewModel)Activator.CreateInstance(typeof(TItemViewModel));
                await viewmodel.SetModel(model);
                return viewmodel;
            });
        }

        protected async System.Threading.Tasks.Task FillObservableCollection<TItemViewModel, TItemModel>(System.Collections.ObjectModel.ObservableCollection<TItemViewModel> viewModels, System.Collections.Generic.IEnumerable<TItemModel> models, Func<TItemModel, System.Threading.Tasks.Task<TItemViewModel>> factory) where TItemViewModel : ViewModel<TItemModel> where TItemModel : Models.Model
        {
            // The collection is cleared first, so an empty sequence leaves it empty. Items are
            // then added in enumeration order, one Add per awaited factory result.
            viewModels.Clear();

            foreach (var model in models)
            {
                var viewmodel = await factory.Invoke(model);
                viewModels.Add(viewmodel);
            }
        }

        protected void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string property = null)
        {
            // Returns early when nothing is subscribed.
            if (PropertyChanged == null) return;
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(property));
        }

        protected void NotifyPropertyChanged(params string[] properties)
        {
            foreach (var property in properties)
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        protected async System.Threading.Tasks.Task ShowError(Models.Messages.Error error)
        {
            await Events.AsyncEvent<Events.PopupEvent, Events.PopupEventArgs, bool>.Fire(this, new Events.PopupEventArgs()
            {
                Title = Resources.Strings.dialog_error_title,
                Message = error.Text
            });
        }

        internal async System.Threading.Tasks.Task RequestWithPopup<TResponse, TResponseModel>(string loadingText, System.Func<System.Threading.Tasks.Task<TResponse>> serverRequest, System.Func<TResponseModel, System.Threading.Tasks.Task> onSuccess, System.Func<Models.Messages.Error, System.Threading.Tasks.Task> onFailed)
            where TResponse : Net.Responses.Response<TResponseModel>
            where TResponseModel : Models.Model, new()
        {
            // Declared outside the lambda so the exception handler can close the popup that is
            // open at that moment.
            LoadingPopup popup = null;
            await Execute(async () =>
            {
                popup = await BradarexApp.Me.ShowLoadingPopup(loadingText);

                var response = await serverRequest.Invoke();

                if (response.HasError)
                {
                    // The popup is closed and set to null before onFailed runs, so if onFailed
                    // throws, the exception handler will not close it a second time.
                    await popup.Close();
                    popup = null;
                    await onFailed.Invoke(response.Error);
                }
                else
                {
                    // onSuccess runs while the loading popup is still shown; the popup closes only
                    // after the handler finishes.
                    await onSuccess.Invoke(response.Model);
                    await popup.Close();
                }
            }, async ex =>
            {
                // A request or handler that throws still closes the loading popup before the
                // error shows.
                if (popup != null)
                    await popup.Close();
                // The exception itself is not passed on; the user sees the generic unknown error.
                await ShowError(Models.Messages.Error.Unknown());
            });
        }

        /// <summary>
        /// This method makes a call to the server to get a form, a loading popup
        /// is shown and if successful the recieved form is shown with a popup. If
        /// no success an error is shown to the user
        /// IMPORTANT: this method uses the BradarexApp singleton object to get the 
        /// server object and to show the loading popup
        /// </summary>
        /// <param name="loadingText">The loading text to be shown in the popup</param>
        /// <param name="formType">The form to retrieve from the server</param>
        /// <returns>The task</returns>
        protected async System.Threading.Tasks.Task DownloadFormWithPopup(string loadingText, Models.FormType formType)
        {
            // The Form from a successful response goes to ShowForm, and a response error goes to
            // ShowError.
            await RequestWithPopup<Net.Responses.FormResponse, Models.Form>(loadingText,
                () => BradarexApp.Me.Server.GetForm(formType, System.Threading.CancellationToken.None),
                onSuccess: BradarexApp.Me.ShowForm,
                onFailed: ShowError);
        }

        protected async void DownloadBanner(int timeToWaitBeforeShowing = 1000)
        {
            // This runs outside Execute, so it does not set IsBusy, and a failed response simply
            // leaves Banner unchanged.
            var response = await BradarexApp.Me.Server.GetBanner(System.Threading.CancellationToken.None);

            if (response.HasError)
            {
                return;
            }

            // Banner is assigned before its model is set, then reset to null if the model does not
            // make it a valid banner, which leaves ShowBanner false.
            Banner = new Banner();
            await Banner.SetModel(response.Model);

            if (!Banner.IsValidBanner)
            {
                Banner = null;
                return;
            }           

            await BannerDownloaded(timeToWaitBeforeShowing);
        }       

        protected virtual async System.Threading.Tasks.Task BannerDownloaded(int delay)
        {
            // With the default argument from DownloadBanner, the banner becomes visible about 1000
            // ms after the download completes.
            await System.Threading.Tasks.Task.Delay(delay);
            ShowBanner = true;
        }

        /// <summary>
        /// A view model with a null model sorts before one with a model. Example: null other gives
        /// 1, two null models give 0, a null model against a non-null one gives -1, and otherwise
        /// the models' own CompareTo decides.
        /// </summary>
        public int CompareTo(ViewModel<TModel> other)
        {
            if (other == null)
            {
                return 1;
            }

            var result = 0;

            if (Model == null && other.Model == null)
            {
                result = 0;
            }
            else if (Model == null && other.Model != null)
            {
                result = -1;
            }
            else if (Model != null && other.Model == null)
            {
                result = 1;
            }
            else
            {
                result = Model.CompareTo(other.Model);
            }

            return result;
        }

        protected async System.Threading.Tasks.Task Execute(System.Func<System.Threading.Tasks.Task> method, System.Func<Exception, System.Threading.Tasks.Task> onException = null)
        {
            // IsBusy is reset in finally, so it goes back to false even when onException itself
            // throws and that exception propagates to the caller.
            IsBusy = true;

            try
            {
                await method.Invoke();
            }
            catch (Exception ex)
            {
                if (onException != null)
                {
                    await onException.Invoke(ex);
                }
                else
                {
                    await ShowError(Models.Messages.Error.Unknown());
                }
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion

        /// <summary>
        /// As a static field of a generic class, one lock object exists per closed TModel type and
        /// is shared by all view models of that type.
        /// </summary>
        protected static object myLock = new object();
    }
}
