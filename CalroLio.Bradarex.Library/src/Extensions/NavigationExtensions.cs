using System.Linq;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Extensions
{
    public static class NavigationExtensions
    {
        /// <summary>
        /// Removes the page of the navigation stack that shows the given view model.
        /// </summary>
        public static void RemovePageWithBindingContext(this INavigation navigation, object bindingContext)
        {
            Page page = navigation.NavigationStack.FirstOrDefault(p => p.BindingContext == bindingContext);
            if (page != null)
            {
                navigation.RemovePage(page);
            }
        }
    }
}
