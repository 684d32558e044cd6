/*
 * Runs the side menu. The model's items are split into navigation items and plain items, each
 * wrapped in a MenuItem view model, and the header shows the stored user's nickname, email and
 * level. A tap goes through the command, which first fires MenuItemTappedEvent and then either
 * selects a navigation item or opens the page or website that matches the item's title. Event
 * subscriptions keep the header in step with user and nickname changes. They also add or remove
 * the groups entry when server settings arrive.
 */
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Resources;

namespace CalroLio.Bradarex.Library.ViewModels {
	public class Menu : ViewModel<Models.Menu> {
		
		#region fields

		private string username;
		private string emailAddress;
		private string level;

		private bool canOpen = true;

		private MenuItem currentNavigationItem;

		private Page detailPage;

		private bool isShowing;

		private RelayCommand<MenuItem> menuItemTappedCommand;

		#endregion


		#region properties

		public ImageSource Logo { get { return BradarexApp.Me.MenuHeader; } }

		public string Username {
			get { return username; }
			set { Set(ref username, value, nameof(Username)); }
		}

		public string EmailAddress {
			get { return emailAddress; }
			set { Set(ref emailAddress, value, nameof(EmailAddress)); }
		}

		public string Level {
			get { return level; }
			set { Set(ref level, value, nameof(Level)); }
		}

		public ObservableCollection<MenuItem> NavigationItems { get; private set; } = new ObservableCollection<MenuItem>();
		public ObservableCollection<MenuItem> MenuItems { get; private set; } = new ObservableCollection<MenuItem>();

		/// <summary>
		/// Marks only the chosen navigation item as selected; setting null clears every item.
		/// </summary>
		public MenuItem CurrentNavigationItem {
			get { return currentNavigationItem; }
			set {
				currentNavigationItem = value;
				foreach (MenuItem navigationItem in NavigationItems) {
					navigationItem.IsSelected = (navigationItem == currentNavigationItem);
				}
				NotifyPropertyChanged(nameof(CurrentNavigationItem));
			}
		}

		public Page DetailPage {
			get { return detailPage; }
			set {
				detailPage = value;
				NotifyPropertyChanged(nameof(DetailPage));
			}
		}

		public bool IsShowing {
			get { return isShowing; }
			set {
				isShowing = value;
				NotifyPropertyChanged(nameof(IsShowing));
			}
		}

		public bool CanOpen {
			get => canOpen;
			set {
				canOpen = value;
				NotifyPropertyChanged(nameof(CanOpen));
			}
		}

		public RelayCommand<MenuItem> MenuItemTappedCommand {
			get { return menuItemTappedCommand ?? (menuItemTappedCommand = new AsyncRelayCommand<MenuItem>(menuItemTapped, mayTapMenuItem, this)); }
		}

		#endregion


		#region constructors

		public Menu() : base() {

		}

		#endregion


		#region methods

		/// <summary>
		/// The header fields keep their old values when no user is stored. Items already wrapped
		/// are reused through addMenuItem, so running this again re-applies the models without
		/// duplicating entries.
		/// </summary>
		protected override async Task ModelChanged() {
			await base.ModelChanged();

			User user = await BradarexApp.Me.Database.GetUser();
			if (user != null) {
				Username = user.Nickname;
				EmailAddress = user.EmailAddress;
				Level = user.Level.ToString();
			}


			foreach (Models.MenuItem model in Model.MenuItems) {
				MenuItem viewmodel;
				if(model.IsNavigationItem) { viewmodel = addMenuItem(NavigationItems, model); }
				else { viewmodel = addMenuItem(MenuItems, model); }
				await viewmodel.SetModel(model);
			}
		}

		private MenuItem addMenuItem(ObservableCollection<MenuItem> viewModels, Models.MenuItem model) {
			// Looks up an existing wrapper by model equality and creates and appends a new one
			// only when none matches.
			MenuItem viewModel = viewModels.FirstOrDefault(x => model.Equals(x.Model));
			if (viewModel == null) {
				viewModel = new MenuItem();
				viewModels.Add(viewModel);
			}
			return viewModel;
		}

		/// <summary>
		/// Refuses every tap while busy, and taps on disabled items, such as ones that need a user
		/// while nobody is logged in.
		/// </summary>
		private bool mayTapMenuItem(MenuItem menuItem) {
			if (IsBusy) {
				return false;
			} else {
				return menuItem.IsEnabled;
			}
		}

		private async Task menuItemTapped(MenuItem menuItem) {
			await Execute(() => _menuItemTapped(menuItem));
		}
		private async Task _menuItemTapped(MenuItem menuItem) {
			// Awaited before acting, so subscribers such as the login screen react before any
			// navigation.
			await AsyncEvent<MenuItemTappedEvent, MenuItemTappedEventArgs>.Fire(this, new MenuItemTappedEventArgs { MenuItem = menuItem });

			if (menuItem.Model.IsNavigationItem) {
				// Tapping the current navigation item does nothing beyond the event and menu
				// visibility, unless a page (settings, about) is shown on top of it.
				if (menuItem != CurrentNavigationItem || (BradarexApp.Me.MainPage as MasterDetailPage)?.Detail.Navigation.NavigationStack.Count > 1) {
					CurrentNavigationItem = menuItem;

					// Only the calendar item opens a page; other navigation items just become
					// current.
					if (menuItem.Title == Strings.menu_calendar) {
						await BradarexApp.Me.ShowCalendarPage();
					}
				}
			} else {
				// Items are dispatched by comparing titles with localized strings. A title that
				// matches none of them only changes menu visibility.
				if (menuItem.Title == Strings.menu_settings) {
					await BradarexApp.Me.ShowSettingsPage();
				} else if (menuItem.Title == Strings.menu_about) {
					await BradarexApp.Me.ShowAboutPage();
				} else if (menuItem.Title == Strings.menu_feedback) {
					await BradarexApp.Me.ShowContactPage();
				} else if (menuItem.Title == Strings.menu_score) {
					await BradarexApp.Me.Server.OpenBradarexWebsite(Net.Server.WebsitePages.Score);
				} else if (menuItem.Title == Strings.menu_groups) {
					await BradarexApp.Me.Server.OpenBradarexWebsite(Net.Server.WebsitePages.Groups);
				} else if (menuItem.Title == Strings.menu_logout) {
					await BradarexApp.Me.Logout();
				}
			}
			// Closes the menu when the item's model asks for it, otherwise keeps it open.
			IsShowing = !menuItem.Model.CloseMenu;
		}

		public override void SetEvents(bool subscribe) {
			base.SetEvents(subscribe);

			AsyncEvent<ServerSettingsReceivedEvent, ServerSettingsReceivedEventArgs>.Set(subscribe, serverSettingsChanged);
			AsyncEvent<UserChangedEvent, UserChangedEventArgs>.Set(subscribe, userChanged);
			AsyncEvent<NicknameChangedEvent, NicknameChangedEventArgs>.Set(subscribe, nicknameChanged);
		}

		private async Task serverSettingsChanged(object sender, ServerSettingsReceivedEventArgs e) {
			// The groups entry is found by its title in the model list.
			Models.MenuItem groupsMenuItem = Model.MenuItems.FirstOrDefault(x => x.Title == Strings.menu_groups);
			if ( e.NewSettings.HasGroups ) {
				if (groupsMenuItem == null) {
					var newGroupsMenuItem = new Models.MenuItem(Strings.menu_groups, true, false, "CalroLio.Bradarex.Library.Resources.Images.icon_groups.png", true);
					// The model goes in at the index equal to the number of navigation items,
					// while its view model goes to the front of MenuItems. With 2 navigation
					// items, the model lands at index 2 and the view model at index 0.
					Model.MenuItems.Insert(NavigationItems.Count, newGroupsMenuItem);
					var viewmodel = new MenuItem();
					await viewmodel.SetModel(newGroupsMenuItem);
					MenuItems.Insert(0, viewmodel);
				}
			} else {
				if (groupsMenuItem != null) {
					// The view model is matched by reference to the same model object and removed
					// before the model entry.
					MenuItems.Remove(MenuItems.First(x => x.Model == groupsMenuItem));
					Model.MenuItems.Remove(groupsMenuItem);
				}
			}

		}

		private async Task userChanged(object sender, UserChangedEventArgs e) {
			// A null user clears the header fields.
			if(e.User != null) {
				Username = e.User.Nickname;
				EmailAddress = e.User.EmailAddress;
				Level = e.User.Level.ToString();
			} else {
				Username = null;
				EmailAddress = null;
				Level = null;
			}
		}
		/// <summary>
		/// Only the displayed name changes; email and level stay as they are.
		/// </summary>
		private async Task nicknameChanged(object sender, NicknameChangedEventArgs e) {
			Username = e.Nickname;			
		}

		#endregion

	}

}
