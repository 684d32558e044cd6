namespace CalroLio.Bradarex.Library.Models
{
    public class MenuItem : Model
    {
        public string Title { get; }

        /// <summary>
        /// The embedded resource name of the icon.
        /// </summary>
        public string IconResource { get; }

        /// <summary>
        /// Only enabled while a user is signed in.
        /// </summary>
        public bool RequiresUser { get; }

        /// <summary>
        /// A page of the main navigation, shown as selected while it is the current page.
        /// </summary>
        public bool IsNavigationItem { get; }

        /// <summary>
        /// The menu closes after a tap on this item.
        /// </summary>
        public bool CloseMenu { get; }

        public MenuItem(string title, bool requiresUser, bool isNavigationItem, string iconResource, bool closeMenu = true)
        {
            Title = title;
            RequiresUser = requiresUser;
            IsNavigationItem = isNavigationItem;
            IconResource = iconResource;
            CloseMenu = closeMenu;
        }

        /// <summary>
        /// Items with the same values are the same item, so a rebuilt menu reuses the existing view
        /// models.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is MenuItem other
                && Title == other.Title
                && IconResource == other.IconResource
                && RequiresUser == other.RequiresUser
                && IsNavigationItem == other.IsNavigationItem
                && CloseMenu == other.CloseMenu;
        }
    }
}
