/*
 * Builds the side menu page in code and binds it to whatever menu view model is set as its
 * BindingContext, directly or through ViewModel. The constructor first binds the three TwoWay
 * properties to the view model, then lays out a header of logo and user labels above two bindable
 * item lists. Each list builds one item view per entry with createItem. Inside an item the binding
 * context is the menu item, so tap commands reach back to the page's own context.
 */
using Xamarin.Forms;

using CalroLio.Bradarex.Library.Interfaces;
using CalroLio.Bradarex.Library.Resources;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// The side menu (Master of Main): the user's header, then the navigation items and the other
    /// menu items. IsShowing, DetailPage and CanOpen mirror the view model TwoWay, so Main can bind
    /// to them through this page.
    /// </summary>
    public class Menu : ContentPage, IView
    {
        #region Properties

        /// <summary>
        /// Defaults apply until a view model is bound: the menu starts hidden, with no detail page,
        /// and may be opened.
        /// </summary>
        public static readonly BindableProperty IsShowingProperty = BindableProperty.Create( nameof( IsShowing ), typeof( bool ), typeof( Menu ), false, BindingMode.TwoWay );
        public static readonly BindableProperty DetailPageProperty = BindableProperty.Create( nameof( DetailPage ), typeof( Page ), typeof( Menu ), default( Page ), BindingMode.TwoWay );
        public static readonly BindableProperty CanOpenProperty = BindableProperty.Create( nameof( CanOpen ), typeof( bool ), typeof( Menu ), true, BindingMode.TwoWay );

        public bool IsShowing
        {
            get { return (bool)GetValue( IsShowingProperty ); }
            set { SetValue( IsShowingProperty, value ); }
        }

        public Page DetailPage
        {
            get { return (Page)GetValue( DetailPageProperty ); }
            set { SetValue( DetailPageProperty, value ); }
        }

        public bool CanOpen
        {
            get { return (bool)GetValue( CanOpenProperty ); }
            set { SetValue( CanOpenProperty, value ); }
        }

        public IViewModel ViewModel
        {
            get => BindingContext as IViewModel;
            set => BindingContext = value;
        }

        #endregion

        #region Constructors

        public Menu()
        {
            // MasterDetailPage refuses a Master without a title.
            Title = Strings.menu_title;
            SetDynamicResource( BackgroundColorProperty, "colorWindowBackground" );

            // These bindings resolve against the page's BindingContext. Being TwoWay, a value that
            // Main writes into this page is pushed on to the view model.
            this.SetBinding( IsShowingProperty, nameof( ViewModels.Menu.IsShowing ) );
            this.SetBinding( DetailPageProperty, nameof( ViewModels.Menu.DetailPage ) );
            this.SetBinding( CanOpenProperty, nameof( ViewModels.Menu.CanOpen ) );

            Image logo = new Image { Aspect = Aspect.AspectFit, HorizontalOptions = LayoutOptions.Start };
            logo.SetBinding( Image.SourceProperty, nameof( ViewModels.Menu.Logo ) );

            Label username = createHeaderLabel( new Binding( nameof( ViewModels.Menu.Username ) ) );
            username.FontAttributes = FontAttributes.Bold;
            Label emailAddress = createHeaderLabel( new Binding( nameof( ViewModels.Menu.EmailAddress ) ) );
            // The format puts Strings.level, a space and the value together, so a Level of 3 shows
            // that word followed by " 3".
            Label level = createHeaderLabel( new Binding( nameof( ViewModels.Menu.Level ), stringFormat: Strings.level + " {0}" ) );

            // The header takes the main colour as its background, which is why its labels use the
            // button text colour.
            StackLayout header = new StackLayout { Children = { logo, username, emailAddress, level } };
            header.SetDynamicResource( StackLayout.PaddingProperty, "marginMedium" );
            header.SetDynamicResource( StackLayout.BackgroundColorProperty, "colorMain" );

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        header,
                        createItemList( nameof( ViewModels.Menu.NavigationItems ) ),
                        createItemList( nameof( ViewModels.Menu.MenuItems ) )
                    }
                }
            };
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each header label only differs in its binding; callers set extra attributes such as Bold
        /// after creation.
        /// </summary>
        private Label createHeaderLabel( Binding binding )
        {
            Label label = new Label();
            label.SetDynamicResource( Label.TextColorProperty, "colorButtonText" );
            label.SetBinding( Label.TextProperty, binding );
            return label;
        }

        /// <summary>
        /// The item source path is relative to the page's BindingContext. BindableLayout makes one
        /// child per item from the template, which is why no ItemTemplate binding is needed.
        /// </summary>
        private StackLayout createItemList( string itemsPath )
        {
            StackLayout list = new StackLayout();
            list.SetDynamicResource( StackLayout.PaddingProperty, "marginSmallBottom" );
            BindableLayout.SetItemTemplate( list, new DataTemplate( createItem ) );
            list.SetBinding( BindableLayout.ItemsSourceProperty, itemsPath );
            return list;
        }

        /// <summary>
        /// One menu item: its icon and title. A tap passes the item to the menu's
        /// MenuItemTappedCommand; the selected navigation item shows its title bold in the main
        /// colour.
        /// </summary>
        private Xamarin.Forms.View createItem()
        {
            // The icon size is fixed so items line up whether or not an icon resource loads.
            Image icon = new Image { WidthRequest = 24, HeightRequest = 24, VerticalOptions = LayoutOptions.Center };
            // IconResource names an embedded image of this library.
            icon.BindingContextChanged += ( sender, e ) =>
            {
                // The check skips contexts that are not a MenuItem, such as null while the
                // template is being detached. The assembly is passed so the lookup searches this
                // library instead of the calling one.
                if( icon.BindingContext is ViewModels.MenuItem item )
                {
                    icon.Source = ImageSource.FromResource( item.IconResource, typeof( Menu ).Assembly );
                }
            };

            Label title = new Label { VerticalOptions = LayoutOptions.Center };
            title.SetDynamicResource( Label.FontSizeProperty, "fontSize_menuItem" );
            title.SetBinding( Label.TextProperty, nameof( ViewModels.MenuItem.Title ) );

            DataTrigger selected = new DataTrigger( typeof( Label ) ) { Binding = new Binding( nameof( ViewModels.MenuItem.IsSelected ) ), Value = true };
            selected.Setters.Add( new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold } );
            // A DynamicResource value keeps the selected colour following the theme. When
            // IsSelected turns false, the trigger restores the earlier font and colour.
            selected.Setters.Add( new Setter { Property = Label.TextColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource( "colorMain" ) } );
            title.Triggers.Add( selected );

            StackLayout item = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness( 16, 12 ), Children = { icon, title } };
            item.SetDynamicResource( StackLayout.SpacingProperty, "medium" );
            // Binding IsEnabled lets the view model switch off an item; a disabled item does not
            // react to the tap.
            item.SetBinding( IsEnabledProperty, nameof( ViewModels.MenuItem.IsEnabled ) );

            TapGestureRecognizer tap = new TapGestureRecognizer();
            // The item's own context is the MenuItem, so the command is read from the page's
            // BindingContext with the page as source. The path follows a replaced view model too.
            tap.SetBinding( TapGestureRecognizer.CommandProperty, new Binding( "BindingContext." + nameof( ViewModels.Menu.MenuItemTappedCommand ), source: this ) );
            // The "." path passes the MenuItem itself as the command parameter.
            tap.SetBinding( TapGestureRecognizer.CommandParameterProperty, "." );
            item.GestureRecognizers.Add( tap );

            return item;
        }

        #endregion
    }
}
