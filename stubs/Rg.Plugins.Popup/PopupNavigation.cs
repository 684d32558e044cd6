// Stands in for Rg.Plugins.Popup.Services.PopupNavigation: a stack of popups that the phone shows on top.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        private readonly List<PopupPage> popupStack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => popupStack;

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            // The application as parent gives the popup the app's resources.
            page.Parent = Application.Current;
            popupStack.Add(page);
            ((IPageController)page).SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            var page = popupStack[popupStack.Count - 1];
            popupStack.RemoveAt(popupStack.Count - 1);
            ((IPageController)page).SendDisappearing();
            return Task.CompletedTask;
        }
    }
}
