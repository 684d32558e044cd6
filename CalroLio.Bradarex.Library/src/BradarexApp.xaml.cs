/*
 * Sets up the application shell: the constructor chooses the culture, merges the subclass's
 * resource dictionary, subscribes to app-wide events and builds a master-detail main page with the
 * menu as master and the login page as detail. Pages are built by factory methods. Most of them go
 * through getView, which keeps one view and one view model per Pages key in static caches. The
 * Test, Result and Explanation pages and the popups are created fresh each time. The Show methods
 * pass a factory to showView, which either replaces the detail navigation stack or pushes onto it.
 * Server settings are cached in memory, then in the database, then fetched from the server.
 */
using Microsoft.AppCenter.Analytics;
using CalroLio.Bradarex.Library.Exceptions;
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Resources;
using CalroLio.Bradarex.Library.Interfaces;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using CalroLio.Bradarex.Library.Themes;
using CalroLio.Bradarex.Library.ViewModels;
using CalroLio.Bradarex.Library.Views;
using CalroLio.Bradarex.Library.Views.Forms;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalroLio.Bradarex.Library.Net;
using CalroLio.Bradarex.Library.Net.Requests;
using CalroLio.Bradarex.Library.Net.Responses;
using CalroLio.Bradarex.Library.Events;

[assembly: XmlnsDefinition("http://Bradarex", "CalroLio.Bradarex.Library.Themes")]
[assembly: XmlnsDefinition("http://Bradarex", "CalroLio.Bradarex.Library.Resources")]
[assembly: XmlnsDefinition("http://Bradarex", "CalroLio.Bradarex.Library.Views.Settings")]

namespace CalroLio.Bradarex.Library
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public abstract partial class BradarexApp : Application
    {
        /// <summary>
        /// Keys for the static view and view model caches. Each Form_* value gives a form type its
        /// own cached page.
        /// </summary>
        private enum Pages
        {
            Login,
            CalendarList,
            Settings,
            About,
            Contact,
            Test,
            Result,
            Explanation,
            Form_ChangeNickName,
            Form_ChangePassword,
            Form_Feedback,
            Form_Registration,
            Menu,
            Main
        }

        /// <summary>
        /// Selects how showView places a page: as a new detail root, or pushed onto the current
        /// detail stack.
        /// </summary>
        private enum ShowType
        {
            AsDetailInMain,
            OnTopOfCurrentDetail
        }

        /// <summary>
        /// Static caches keyed by page, shared by every BradarexApp instance in the process.
        /// </summary>
        private static Dictionary<Pages, IViewModel> viewModels = new Dictionary<Pages, IViewModel>();
        /// <summary>
        /// Only getView and createMain add entries, and nothing in this code removes them, so each
        /// key keeps its first view or view model instance. Later calls only give that instance a
        /// new model.
        /// </summary>
        private static Dictionary<Pages, IView> views = new Dictionary<Pages, IView>();

        private Server server;
        private Database database;
        private IDeviceInfo deviceInfo;
        private Resources.Settings appSettings;
        private ServerSettings serverSettings;

        public abstract string Title { get; }

        public abstract ImageSource LoginLogo { get; }
        public abstract ImageSource LoginText { get; }
        public abstract ImageSource LoginLogos { get; }

        public abstract ImageSource MenuHeader { get; }

        /// <summary>
        /// Passed to the Server constructor when Server is first read.
        /// </summary>
        protected abstract string Host { get; }

        /// <summary>
        /// Used by SetLocale when the requested code is blank or unknown.
        /// </summary>
        protected virtual string LanguageCode => "nl-NL";

        internal static BradarexApp Me => (BradarexApp)Current;

        internal bool IsUserLoggedIn { get; set; }

        /// <summary>
        /// Created on first use. Reading it also reads DeviceInfo, which assigns Request.DeviceInfo
        /// as a side effect.
        /// </summary>
        internal Server Server => server ?? (server = new Server(Host, DeviceInfo.AppVersion.Name));
        internal Database Database => database ?? (database = new Database());

        /// <summary>
        /// Resolved on first use through getDeviceInfo, so the static Request.DeviceInfo is set
        /// before any request is built.
        /// </summary>
        internal IDeviceInfo DeviceInfo => deviceInfo ?? (deviceInfo = getDeviceInfo());

        internal Resources.Settings AppSettings => appSettings ?? (appSettings = new Resources.Settings());

        public DisplayOrientation CurrentOrientation { get; private set; }

        /// <summary>
        /// The order matters. The locale is set first, so the Strings menu titles read while
        /// building the main page come out in the chosen culture. The subclass resources are merged
        /// before any view is created.
        /// </summary>
        public BradarexApp()
        {
            // Started without being awaited, so construction does not wait for analytics to be
            // enabled.
            startAnalyticsAsync();

            SetLocale(LanguageCode);

            mergeResources(CreateResources());

            SetPermanentEvents(true);
            ShowMainPage();
        }

        /// <summary>
        /// Removes the same event handlers that the constructor added.
        /// </summary>
        ~BradarexApp()
        {
            SetPermanentEvents(false);
        }

        protected override void OnStart()
        {
            base.OnStart();
            initialize();
        }

        protected override void OnSleep()
        {
        }

        /// <summary>
        /// Every view model in the static cache receives OnResume. Uncached Test, Result,
        /// Explanation and popup view models are not in that cache, so they are not notified.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            initialize();

            foreach (IViewModel vm in viewModels.Values)
            {
                vm.OnResume();
            }
        }

        /// <summary>
        /// Runs on start and on resume. It clears pending notifications through the platform
        /// service and records the orientation, so the first display change can report the correct
        /// previous orientation.
        /// </summary>
        private void initialize()
        {
            DependencyService.Get<IClearNotifications>().ClearAllNotifications();           
            CurrentOrientation = DeviceDisplay.MainDisplayInfo.Orientation;
        }

        /// <summary>
        /// Assigns the static Request.DeviceInfo as well as returning the value.
        /// NotificationDeviceTokenChanged calls it again only to refresh that static, not the
        /// cached field.
        /// </summary>
        private IDeviceInfo getDeviceInfo()
        {
            IDeviceInfo info = DependencyService.Get<IDeviceInfo>();
            Request.DeviceInfo = info;
            return info;
        }

        /// <summary>
        /// Called with true from the constructor and false from the finalizer. The same method
        /// handles both subscribing and unsubscribing, so the two sets of handlers stay alike.
        /// </summary>
        private void SetPermanentEvents(bool subscribe)
        {
            CalroLio.Bradarex.Library.Events.AsyncEvent<Events.UserChangedEvent, UserChangedEventArgs>.Set(subscribe, UserChanged);
            CalroLio.Bradarex.Library.Events.AsyncEvent<Events.NotificationDeviceTokenChangedEvent, NotificationDeviceTokenChangedEventArgs>.Set(subscribe, NotificationDeviceTokenChanged);
            if (subscribe)
            {
                DeviceDisplay.MainDisplayInfoChanged += deviceDisplay_MainDisplayInfoChanged;
            }
            else
            {
                DeviceDisplay.MainDisplayInfoChanged -= deviceDisplay_MainDisplayInfoChanged;
            }
        }

        /// <summary>
        /// Keeps the old orientation before overwriting it, so listeners get both values. Example:
        /// portrait to landscape fires PreviousOrientation=Portrait and
        /// CurrentOrientation=Landscape.
        /// </summary>
        private void deviceDisplay_MainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            var old = CurrentOrientation;
            CurrentOrientation = e.DisplayInfo.Orientation;
            AsyncEvent<Events.OrientationChangedEvent, OrientationChangedEventArgs>.FireAndForget(this, new OrientationChangedEventArgs() { PreviousOrientation = old, CurrentOrientation = CurrentOrientation });
        }

        /// <summary>
        /// Only a null user is handled here: it clears IsUserLoggedIn. A non-null user leaves the
        /// flag unchanged.
        /// </summary>
        private async Task UserChanged(object sender, UserChangedEventArgs e)
        {
            if (e.User == null)
            {
                IsUserLoggedIn = false;
            }
        }

        /// <summary>
        /// Re-registers for notifications only when a user is stored. It first copies that user's
        /// ID into the static RequestWithUserID.UserID and refreshes Request.DeviceInfo, so the
        /// registration request carries them.
        /// </summary>
        private async Task NotificationDeviceTokenChanged(object sender, NotificationDeviceTokenChangedEventArgs args)
        {
            User user = await Database.GetUser();
            if (user != null)
            {
                RequestWithUserID.UserID = user.UserID;
                getDeviceInfo();
                Server.LoginForNotifications();
            }
        }

        internal async Task Logout()
        {
            // The PopupEvent listener decides how the confirmation is shown and returns the
            // answer. False, from the no button, leaves everything as it was.
            bool willLogout = await Events.AsyncEvent<Events.PopupEvent, Events.PopupEventArgs, bool>.Fire(this, new Events.PopupEventArgs
            {
                Title = Strings.dialog_logout_title,
                Message = Strings.dialog_logout_content,
                Accept = Strings.button_yes,
                Cancel = Strings.button_no
            });

            if (!willLogout)
            {
                return;
            }

            // Teardown order: unregister notifications, delete the stored user, clear the menu
            // selection, then clear the cached calendar list. The indexer needs the calendar list
            // view model to have been created earlier through ShowCalendarPage, or it throws
            // KeyNotFoundException.
            Server.LogoutForNotifications();
            await Database.DeleteUser();
            setSelectedMenuItem(null);

            (viewModels[Pages.CalendarList] as ViewModels.CalendarList).Clear();
            await ShowLoginPage();
            // After the login page is shown, listeners are told as if an automatic login had
            // failed.
            AsyncEvent<AutoLoginFailedEvent, AutoLoginFailedEventArgs>.FireAndForget(this, new AutoLoginFailedEventArgs());
        }

        /// <summary>
        /// Three-level lookup: the in-memory field, then the database, then the server. A
        /// successful server reply is stored through StoreServerSettings. A server error leaves the
        /// field null, so the method returns null and the next call tries again.
        /// </summary>
        internal async Task<ServerSettings> GetServerSettings()
        {
            if (serverSettings != null)
            {
                return serverSettings;
            }

            serverSettings = await Database.GetServerSettings();

            if (serverSettings == null)
            {
                ServerSettingsResponse serverResponse = await Server.GetServerSettings();
                if (!serverResponse.HasError)
                {
                    await StoreServerSettings(serverResponse.Model);
                }
            }
            return serverSettings;
        }

        /// <summary>
        /// Sets the memory cache before writing to the database, so GetServerSettings returns the
        /// new value at once. The event always reports OldSettings as null.
        /// </summary>
        internal async Task StoreServerSettings(ServerSettings settings)
        {
            serverSettings = settings;
            await Database.SetServerSettings(settings);

            AsyncEvent<ServerSettingsReceivedEvent, ServerSettingsReceivedEventArgs>.FireAndForget(this, new ServerSettingsReceivedEventArgs
            {
                OldSettings = null,
                NewSettings = settings
            });
        }

        /// <summary>
        /// Blocks on createMain so that the constructor can assign MainPage synchronously.
        /// </summary>
        internal void ShowMainPage()
        {
            Task<Page> task = createMain();
            task.Wait();
            MainPage = task.Result;
        }

        /// <summary>
        /// Built only once and kept under Pages.Main. Later calls return the same Main page,
        /// whatever detail it currently shows.
        /// </summary>
        private async Task<Page> createMain()
        {
            if (!views.ContainsKey(Pages.Main))
            {
                // The menu must be created first, because createMenu puts ViewModels.Menu into the
                // cache, and setSelectedMenuItem reads it from there.
                Views.Menu master = await createMenu();
                Page detail = await createLogin();

                Main main = new Main(master, new NavigationPage(detail));
                views.Add(Pages.Main, main);
            }
            return (Page)views[Pages.Main];
        }


        /// <summary>
        /// The titles are read from Strings at this point, so they follow the culture set before
        /// the main page is created.
        /// </summary>
        private async Task<Views.Menu> createMenu()
        {
            var model = new CalroLio.Bradarex.Library.Models.Menu();
            model.Add(
                new Models.MenuItem(Strings.menu_calendar, true, true, "CalroLio.Bradarex.Library.Resources.Images.icon_calendar.png"),
                new Models.MenuItem(Strings.menu_score, true, false, "CalroLio.Bradarex.Library.Resources.Images.icon_score.png"),
                new Models.MenuItem(Strings.menu_settings, true, false, "CalroLio.Bradarex.Library.Resources.Images.icon_settings.png"),
                new Models.MenuItem(Strings.menu_about, false, false, "CalroLio.Bradarex.Library.Resources.Images.icon_about.png"),
                new Models.MenuItem(Strings.menu_feedback, false, false, "CalroLio.Bradarex.Library.Resources.Images.icon_feedback.png"),
                new Models.MenuItem(Strings.menu_logout, true, false, "CalroLio.Bradarex.Library.Resources.Images.icon_logout.png")
            );
            return await getView<CalroLio.Bradarex.Library.Models.Menu, ViewModels.Menu, Views.Menu>(Pages.Menu, model);
        }

        private async Task<Page> createLogin()
        {
            // With no stored user, an empty User is passed, so the login view model always gets a
            // model.
            User user = await Database.GetUser() ?? new User();
            return await getView<User, ViewModels.Login, Views.Login>(Pages.Login, user);
        }

        private async Task<Page> createCalendar()
        {
            Models.CalendarList model = new Models.CalendarList();
            return await getView<Models.CalendarList, ViewModels.CalendarList, Views.CalendarList>(Pages.CalendarList, model);
        }

        private async Task<Page> createSettings()
        {
            // The model is the shared AppSettings instance, so changes made on the settings page
            // apply to the same object that the dialog checks read.
            return await getView<Resources.Settings, ViewModels.Settings, Views.Settings>(Pages.Settings, AppSettings);
        }

        private async Task<Page> createAbout()
        {
            Models.About model = CreateAboutPageModel();
            return await getView<Models.About, ViewModels.About, Views.About>(Pages.About, model);
        }

        private async Task<Page> createContact()
        {
            Models.Contact model = new Models.Contact();
            return await getView<Models.Contact, ViewModels.Contact, Views.Contact>(Pages.Contact, model);
        }

        /// <summary>
        /// A new view model and view on each call. Because each page is new, showView never finds
        /// it already on the stack and always pushes it.
        /// </summary>
        private async Task<Page> createTest(Models.Test model)
        {
            ViewModels.Test viewmodel = new ViewModels.Test();
            await viewmodel.SetModel(model);

            return new Views.Test
            {
                BindingContext = viewmodel
            };
        }

        private async Task<Page> createResult(Models.Test model)
        {
            ViewModels.Result viewmodel = new ViewModels.Result();
            await viewmodel.SetModel(model);

            Views.Result view = new Views.Result
            {
                BindingContext = viewmodel
            };
            // Besides the BindingContext, FinalPercentage is bound directly to the view's bindable
            // property, so the view can react to changes of that value.
            view.SetBinding(Views.Result.FinalPercentageProperty, new Binding("FinalPercentage", source: viewmodel));

            return view;
        }

        private async Task<Page> createExplanation(Models.Test model)
        {
            ViewModels.Explanation viewmodel = new ViewModels.Explanation();
            await viewmodel.SetModel(model);

            return new Views.Explanation
            {
                BindingContext = viewmodel
            };
        }

        /// <summary>
        /// Only ChangeNickname, ChangePassword and Registration map to a cache key. Any other form
        /// type throws NotImplementedException before a view is built.
        /// </summary>
        private async Task<Page> createForm(Models.Form model)
        {
            Pages pagesEnum;
            switch (model.Type)
            {
                case FormType.ChangeNickname:
                    pagesEnum = Pages.Form_ChangeNickName;
                    break;
                case FormType.ChangePassword:
                    pagesEnum = Pages.Form_ChangePassword;
                    break;
                case FormType.Registration:
                    pagesEnum = Pages.Form_Registration;
                    break;
                default:
                    throw new NotImplementedException($"Mapping from form type '{model.Type}' to {nameof(Pages)} enumeration is not implemented.");
            }
            return await getView<Models.Form, ViewModels.Forms.Form, Views.Forms.Form>(pagesEnum, model);
        }

        /// <summary>
        /// Returns the cached view for the page, creating the view model and view on first use.
        /// Each call passes the new model to the view model. The view's ViewModel is reassigned
        /// only when it is missing or has a different ID. The optional action can adjust both
        /// before the view is returned.
        /// </summary>
        private async Task<TView> getView<TModel, TViewModel, TView>(Pages page, TModel model, Action<TViewModel, TView> action = null)
            where TModel : IModel
            where TViewModel : ViewModel<TModel>, IViewModel, new()
            where TView : Page, IView, new()
        {
            if (!viewModels.ContainsKey(page))
            {
                viewModels.Add(page, new TViewModel());
            }
            TViewModel viewModel = (TViewModel)viewModels[page];
            // Runs on every call, also for cached pages, so a shown page always reflects the model
            // passed in.
            await viewModel.SetModel(model);

            if (!views.ContainsKey(page))
            {
                views.Add(page, new TView());
            }
            TView view = (TView)views[page];

            if (view.ViewModel == null || view.ViewModel.ID != viewModel.ID)
            {
                view.ViewModel = viewModel;
            }
            action?.Invoke(viewModel, view);

            return view;
        }

        internal async Task ShowLoginPage()
        {
            // Replaces the whole detail stack, so back navigation cannot return to pages shown
            // before logout.
            await showView(createLogin, ShowType.AsDetailInMain);
        }

        internal async Task ShowCalendarPage()
        {
            setSelectedMenuItem(Strings.menu_calendar);
            await showView(createCalendar, ShowType.AsDetailInMain);
        }

        /// <summary>
        /// Matches by title text, so it relies on Strings returning the same text as when the menu
        /// items were built. A null name, as passed by Logout, or no match selects no item. Needs
        /// the menu view model in the cache, which createMain puts there.
        /// </summary>
        private void setSelectedMenuItem(string itemName)
        {
            ViewModels.Menu model = viewModels[Pages.Menu] as ViewModels.Menu;
            model.CurrentNavigationItem = model.NavigationItems.FirstOrDefault(x => x.Model.Title == itemName);
        }

        internal async Task ShowSettingsPage()
        {
            await showView(createSettings);
        }

        internal async Task ShowAboutPage()
        {
            await showView(createAbout);
        }

        internal async Task ShowContactPage()
        {
            await showView(createContact);
        }

        internal async Task ShowTest(Models.Test test)
        {
            await showView(() => createTest(test));
        }

        internal async Task ShowResult(Models.Test model)
        {
            await showView(() => createResult(model));
        }

        internal async Task ShowExplanation(Models.Test model)
        {
            await showView(() => createExplanation(model));
        }

        internal async Task ShowForm(Models.Form model)
        {
            await showView(() => createForm(model));
        }

        /// <summary>
        /// When AppSettings records this dialog ID as shown, the callback runs at once with true
        /// and no popup appears. Otherwise the view model keeps the callback and calls it when the
        /// dialog closes.
        /// </summary>
        internal async Task ShowRemovableDialog(CalroLio.Bradarex.Library.Models.RemovableDialog model, Action<bool> onCloseAction)
        {
            if (AppSettings.IsDialogShown(model.ID))
            {
                onCloseAction(true);
                return;
            }

            var viewmodel = new CalroLio.Bradarex.Library.ViewModels.RemovableDialog(onCloseAction);
            await viewmodel.SetModel(model);
            var view = new CalroLio.Bradarex.Library.Views.RemovableDialog
            {
                BindingContext = viewmodel
            };

            await ShowPopup(view);
        }

        /// <summary>
        /// Does nothing only when every given ID is recorded as shown. If any ID is missing, the
        /// tutorial is built from the full list of IDs.
        /// </summary>
        internal async Task ShowTutorial(params Guid[] modelIDs)
        {
            if (AppSettings.AllDialogsShown(modelIDs))
            {
                return;
            }

            Models.TutorialList model = new Models.TutorialList(modelIDs);
            var viewmodel = new ViewModels.TutorialList();
            await viewmodel.SetModel(model);

            var view = new Views.Tutorial
            {
                BindingContext = viewmodel
            };

            await ShowPopup(view);
        }

        /// <summary>
        /// Returns the view model, so the caller can work with the open popup, which is closed
        /// through ClosePopup.
        /// </summary>
        internal async Task<ViewModels.LoadingPopup> ShowLoadingPopup(string text)
        {
            var model = new Models.LoadingPopup(text);
            var viewmodel = new ViewModels.LoadingPopup();
            await viewmodel.SetModel(model);

            var view = new Views.LoadingPopup
            {
                BindingContext = viewmodel,
            };
            await ShowPopup(view);

            return viewmodel;
        }

        /// <summary>
        /// The platform service decides whether the popup animates, so a device setting that
        /// disables animations is followed.
        /// </summary>
        private async Task ShowPopup(Rg.Plugins.Popup.Pages.PopupPage page)
        {
            bool animations = DependencyService.Get<IAnimationsChecker>().AreAnimationsEnabled;
            await PopupNavigation.Instance.PushAsync(page, animations);
        }

        internal async Task ClosePopup()
        {
            bool animations = DependencyService.Get<IAnimationsChecker>().AreAnimationsEnabled;
            await PopupNavigation.Instance.PopAsync(animations);
        }

        /// <summary>
        /// This and the two methods below build about-page entries from an embedded image and a
        /// link, for subclasses to use in CreateAboutPageModel.
        /// </summary>
        protected CalroLio.Bradarex.Library.Models.AboutItem CreateAboutPageItemModel_MT()
        {
            return new CalroLio.Bradarex.Library.Models.AboutItem(source: ImageSource.FromResource("CalroLio.Bradarex.Library.Resources.Images.logo_mt.png"), url: "http://www.partner.example/");
        }

        protected CalroLio.Bradarex.Library.Models.AboutItem CreateAboutPageItemModel_Privovex()
        {
            return new CalroLio.Bradarex.Library.Models.AboutItem(source: ImageSource.FromResource("CalroLio.Bradarex.Library.Resources.Images.logo_privovex.png"), url: "https://www.publisher.example/");
        }

        protected CalroLio.Bradarex.Library.Models.AboutItem CreateAboutPageItemModel_CalroLio()
        {
            return new CalroLio.Bradarex.Library.Models.AboutItem(source: ImageSource.FromResource("CalroLio.Bradarex.Library.Resources.Images.logo_calrolio.png"), url: "http://www.developer.example/");
        }

        protected abstract CalroLio.Bradarex.Library.Models.About CreateAboutPageModel();

        /// <summary>
        /// Awaits the factory first, so a cached view already has its new model when it is placed.
        /// Both cases cast MainPage to MasterDetailPage, as set by ShowMainPage.
        /// </summary>
        private async Task showView(Func<Task<Page>> factory, ShowType showType = ShowType.OnTopOfCurrentDetail)
        {
            Page view = await factory();
            bool animations = DependencyService.Get<IAnimationsChecker>().AreAnimationsEnabled;

            switch (showType)
            {
                case ShowType.AsDetailInMain:
                    MasterDetailPage main = MainPage as MasterDetailPage;
                    if (main.Detail != null)
                    {
                        // Pops the old stack to its root before replacing the detail, so the old
                        // pages are released from navigation.
                        await main.Detail.Navigation.PopToRootAsync(animated: animations);
                    }
                    main.Detail = new NavigationPage(view);
                    break;
                case ShowType.OnTopOfCurrentDetail:
                    main = MainPage as MasterDetailPage;
                    // Cached views are reused, so the same page may already be on the stack. If it
                    // is on top, nothing happens. If it is deeper, it is removed and pushed again.
                    // Example: with the stack [Calendar, Settings, About], showing Settings gives
                    // [Calendar, About, Settings].
                    if (main.Detail.Navigation.NavigationStack.Contains(view))
                    {
                        if (main.Detail.Navigation.NavigationStack.Last() != view)
                        {
                            main.Detail.Navigation.RemovePage(view);
                        }
                        else
                        {
                            return;
                        }
                    }
                    await main.Detail.Navigation.PushAsync(view, animated: animations);
                    break;
                default:
                    throw new NotImplementedException($"{nameof(ShowType)} '{showType}' is not implemented in '{nameof(showView)}'.");
            }
        }

        /// <summary>
        /// Does nothing unless MainPage is a MasterDetailPage whose master is Views.Menu.
        /// </summary>
        internal void SetMenuCanOpen(bool canOpen)
        {
            if (MainPage is MasterDetailPage main && main.Master is Views.Menu menu)
            {
                menu.CanOpen = canOpen;
            }
        }

        /// <summary>
        /// Flattens nested dictionaries into the top level, in place. Each value that is a child
        /// ResourceDictionary is merged in and then removed. Child dictionaries are visited in key
        /// order, so a later child overrides an earlier one for the same key.
        /// </summary>
        private void mergeResources(ResourceDictionary resources)
        {
            List<string> keysToRemove = resources.Where(x => x.Value is ResourceDictionary).Select(x => x.Key).ToList();

            foreach (string keyToDive in keysToRemove)
            {
                var childDictionary = resources[keyToDive] as ResourceDictionary;
                if (childDictionary != null)
                {
                    foreach (var pair in childDictionary)
                    {
                        if (pair.Value is Style style)
                        {
                            // A top-level value under the same key that is not a Style counts as
                            // missing, so the child style replaces it.
                            Style currentStyle = resources.ContainsKey(pair.Key) ? resources[pair.Key] as Style : null;
                            if (currentStyle != null)
                            {
                                //overload styles with values if exist
                                foreach (Setter setter in style.Setters)
                                {
                                    // Setters are matched by BindableProperty. Example: the
                                    // top-level style has TextColor=Red, the child has
                                    // TextColor=Blue and FontSize=14. The result is TextColor=Blue
                                    // plus FontSize=14.
                                    Setter currentSetter = currentStyle.Setters.FirstOrDefault(s => s.Property == setter.Property);
                                    if (currentSetter != null)
                                    {
                                        currentSetter.Value = setter.Value;
                                    }
                                    else
                                    {
                                        currentStyle.Setters.Add(setter);
                                    }
                                }
                                for (int j = 0; j < style.Triggers.Count; j++)
                                {
                                    TriggerBase trigger = style.Triggers[j];
                                    // Triggers match when they have the same TargetType and
                                    // runtime type. Only property Triggers can be merged setter by
                                    // setter. A match of any other trigger type throws
                                    // BradarexException, and an unmatched trigger is appended.
                                    TriggerBase currentTrigger = currentStyle.Triggers.FirstOrDefault(
                                        t => t.TargetType == trigger.TargetType && t.GetType().FullName == trigger.GetType().FullName);

                                    if (currentTrigger != null)
                                    {
                                        if (trigger is Trigger propertyTrigger)
                                        {
                                            foreach (Setter setter in propertyTrigger.Setters)
                                            {
                                                Setter updateSetter = ((currentTrigger as Trigger).Setters.FirstOrDefault(s => s.Property == setter.Property));
                                                if (updateSetter != null)
                                                {
                                                    updateSetter.Value = setter.Value;
                                                }
                                                else
                                                {
                                                    (currentTrigger as Trigger).Setters.Add(setter);
                                                }

                                            }
                                        }
                                        else
                                        {
                                            throw new BradarexException($"Overwriting Trigger of type '{trigger.GetType().Name}' is not yet implemented.");
                                        }

                                    }
                                    else
                                    {
                                        currentStyle.Triggers.Add(trigger);
                                    }
                                }
                            }
                            else
                            {
                                // No top-level style with this key yet, so the child's Style
                                // object is stored as it is.
                                resources[pair.Key] = style;
                            }
                        }
                        else
                        {
                            // Non-style values from the child simply replace any top-level value
                            // with the same key.
                            resources[pair.Key] = pair.Value;
                        }
                    }
                }
            }

            // Resolves DynamicResource entries whose target key exists, one level deep. Example:
            // "Accent" holding DynamicResource("Primary") is replaced by the value stored under
            // "Primary". The results go into a separate dictionary first, so the resources are not
            // changed while their keys are enumerated.
            ResourceDictionary reworkedResources = new ResourceDictionary();
            foreach (string key in resources.Keys)
            {
                if (resources[key] is DynamicResource dynamicResource && resources.ContainsKey(dynamicResource.Key))
                {
                    reworkedResources[key] = resources[dynamicResource.Key];
                }
            }
            foreach (string key in reworkedResources.Keys)
            {
                resources[key] = reworkedResources[key];
            }

            // The child dictionaries are removed last, after their entries have been copied up and
            // the DynamicResource entries resolved.
            foreach (string toRemove in keysToRemove)
            {
                resources.Remove(toRemove);
            }
        }

        /// <summary>
        /// Supplies the theme resources that the constructor merges.
        /// </summary>
        protected abstract ResourceDictionary CreateResources();

        /// <summary>
        /// Looks up the key in Resources. A DynamicResource is followed by its key, recursively,
        /// and an OnIdiom&lt;T&gt; gives its Value for the current idiom. Any other value is cast
        /// to T. A missing key gives the default pair with a null Value: a reference T then returns
        /// null, and a value T throws.
        /// </summary>
        public T GetResource<T>(string resourceName)
        {
            KeyValuePair<string, object> kvp;
            try
            {
                kvp = Resources.FirstOrDefault(r => r.Key == resourceName);
            }
            catch (Exception ex)
            {
                throw new BradarexException($"Resource '{resourceName}' does not exist.", ex);
            }

            var dynamic = kvp.Value as DynamicResource;
            if (dynamic != null)
            {
                return GetResource<T>(dynamic.Key);
            }
            var onIdiom = kvp.Value as Themes.OnIdiom<T>;
            if (onIdiom != null)
            {
                return onIdiom.Value;
            }
            return (T)kvp.Value;
        }

        /// <summary>
        /// A blank code, or one that CultureInfo rejects, falls back to LanguageCode. Example:
        /// "xx-bad" throws CultureNotFoundException, which is caught, and "nl-NL" is used. A
        /// missing ILocalize service throws before any culture changes.
        /// </summary>
        public void SetLocale(string languageCode = null)
        {
            ILocalize cultureService = DependencyService.Get<ILocalize>();
            if (cultureService == null)
            {
                throw new NotImplementedException($"The dependency service '{nameof(ILocalize)}' has not been implemented for {Device.RuntimePlatform}.");
            }

            CultureInfo currentCulture = null;
            if (!string.IsNullOrWhiteSpace(languageCode))
            {
                try
                {
                    currentCulture = new CultureInfo(languageCode);
                }
                catch (CultureNotFoundException)
                {
                    //Do nothing
                }
            }
            if (currentCulture == null)
            {
                currentCulture = new CultureInfo(LanguageCode);
            }

            // Sets both the Strings resource culture and the platform locale, so the app text and
            // the platform's formatting agree.
            Strings.Culture = currentCulture;
            cultureService.SetLocale(currentCulture);
        }

        /// <summary>
        /// Enables App Center Analytics only when it is not already enabled.
        /// </summary>
        private async void startAnalyticsAsync()
        {
            if (!await Analytics.IsEnabledAsync())
            {
                await Analytics.SetEnabledAsync(true);
            }
        }
    }
}
