/*
 * Wraps one menu model for binding, exposing its title and icon plus two flags. IsSelected is set
 * from outside by the menu, while IsEnabled is recomputed here. That happens each time the model
 * is set and each time a UserChangedEvent arrives, so items that need a user follow the logged-in
 * state.
 */
using System.Threading.Tasks;
using CalroLio.Bradarex.Library.Events;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Responses;

namespace CalroLio.Bradarex.Library.ViewModels {

	public class MenuItem : ViewModel<Models.MenuItem> {

		#region fields

		private bool isSelected;
		private bool isEnabled;

		#endregion


		#region properties

		public string Title { get { return Model.Title; } }

		public string IconResource { get { return Model.IconResource; } }

		public bool IsSelected {
			get { return isSelected; }
			set {
				isSelected = value;
				NotifyPropertyChanged(nameof(IsSelected));
			}
		}

		public bool IsEnabled {
			get { return isEnabled; }
			set {
				Set(ref isEnabled, value, nameof(IsEnabled));
			}
		}

		#endregion


		#region constructors

		public MenuItem() : base() {

		}

		#endregion

		#region methods

		public override void SetEvents(bool subscribe) {
			base.SetEvents(subscribe);
			AsyncEvent<UserChangedEvent, UserChangedEventArgs>.Set(subscribe, userChanged);
		}

		private async Task userChanged(object sender, UserChangedEventArgs e) {
			await updateIsEnabled();
		}

		protected override async Task ModelChanged() {
			await base.ModelChanged();
			await updateIsEnabled();
		}

		private async Task updateIsEnabled() {
			// True when someone is logged in or the item does not require a user. For example,
			// logged out with RequiresUser true gives false.
			IsEnabled = BradarexApp.Me.IsUserLoggedIn || !Model.RequiresUser;
		}

		#endregion

	}

}
