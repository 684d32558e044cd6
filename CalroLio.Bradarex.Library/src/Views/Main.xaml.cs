/*
 * Hosts a menu as the master pane and shows whichever page the menu selects as the detail pane.
 * The constructor binds the drawer's open state, gesture flag and DetailPage two-way to the menu's
 * IsShowing, CanOpen and DetailPage, and the DetailPage change callback copies each new page into
 * Detail. While on screen, the page answers popup and action-sheet events by showing the matching
 * dialog and returning the user's choice.
 */
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Interfaces;
using CalroLio.Bradarex.Library.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Main : MasterDetailPage, IView
    {
        public static readonly BindableProperty DetailPageProperty = BindableProperty.Create(
            "DetailPage",
            typeof(Page),
            typeof(Main),
            default(Page),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: detailPageChanged);

        /// <summary>
        /// Runs on every DetailPage change, so setting the menu's DetailPage swaps the visible page
        /// without the menu touching Detail directly.
        /// </summary>
        private static void detailPageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is Main mainPage))
            {
                return;
            }

            mainPage.Detail = (Page)newValue;
        }

        public Page DetailPage
        {
            get => (Page)GetValue(DetailPageProperty);
            set => SetValue(DetailPageProperty, value);
        }

        public IViewModel ViewModel
        {
            get => BindingContext as IViewModel;
            set => BindingContext = value;
        }

        /// <summary>
        /// Detail is set before the bindings. Binding DetailPage then takes the menu's value, and
        /// if that differs from the current value, the change callback replaces initialPage.
        /// </summary>
        public Main(Menu menu, Page initialPage)
        {
            Master = menu;
            Detail = initialPage;

            SetBinding(IsPresentedProperty, new Binding("IsShowing", mode: BindingMode.TwoWay, source: menu));
            SetBinding(DetailPageProperty, new Binding("DetailPage", mode: BindingMode.TwoWay, source: menu));
            SetBinding(IsGestureEnabledProperty, new Binding("CanOpen", mode: BindingMode.TwoWay, source: menu));

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Handlers stay registered only between appearing and disappearing, paired with the
            // Unsubscribe calls below.
            AsyncEvent<PopupEvent, PopupEventArgs, bool>.Subscribe(ShowPopup);
            AsyncEvent<ActionSheetEvent, ActionSheetEventArgs, string>.Subscribe(ShowActionSheet);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            AsyncEvent<PopupEvent, PopupEventArgs, bool>.Unsubscribe(ShowPopup);
            AsyncEvent<ActionSheetEvent, ActionSheetEventArgs, string>.Unsubscribe(ShowActionSheet);
        }

        private async Task<bool> ShowPopup(object sender, PopupEventArgs args)
        {
            // A null Cancel falls back to the localized OK label. The result is true when the
            // accept button is pressed.
            return await DisplayAlert(args.Title, args.Message, args.Accept, args.Cancel ?? Strings.button_ok);
        }

        private async Task<string> ShowActionSheet(object sender, ActionSheetEventArgs args)
        {
            // Returns the text of the button the user picked.
            return await DisplayActionSheet(args.Title, args.Cancel, args.Destruction, args.Buttons);
        }
    }
}
