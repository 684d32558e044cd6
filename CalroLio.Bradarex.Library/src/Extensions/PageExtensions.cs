using CalroLio.Bradarex.Library.Interfaces;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Extensions
{
    public static class PageExtensions
    {
        /// <summary>
        /// Gives the view model the page's navigation and lets a view follow the view model's
        /// ShowBanner.
        /// </summary>
        public static void BindViewToViewModel(this Page page, object bindingContext)
        {
            page.BindingContext = bindingContext;

            if (bindingContext is INavigate navigate)
            {
                navigate.Navigation = page.Navigation;
            }

            if (page is Views.View view)
            {
                view.SetBinding(Views.View.ShowBannerFromViewModelProperty, "ShowBanner");
            }
        }
    }
}
