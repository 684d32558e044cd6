// Stands in for an Android phone's screen: it shows the app's pages (as Xamarin.Forms' Android platform would), creates their renderers, and prints what is shown as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content.PM;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace AndroidDevice
{
    /// <summary>
    /// One element as the screen shows it: its line of text and what a tap on it does.
    /// </summary>
    internal sealed class Shown
    {
        public Element Element;
        public string Kind;
        public string Name;
        public string Text;
        public string Placeholder;
        public string Line;
        public Action Tap;
        public List<string> Extra;
    }

    /// <summary>
    /// A system dialog on top of the app: an alert, an action sheet or a permission request.
    /// </summary>
    internal sealed class Dialog
    {
        public string Kind;
        public string Title;
        public string Message;
        public List<string> Buttons = new List<string>();
        public Action<string> Answer;
    }

    internal sealed partial class Screen
    {
        const string alertSignal = "Xamarin.SendAlert";
        const string actionSheetSignal = "Xamarin.ShowActionSheet";

        readonly Phone phone;
        readonly ConditionalWeakTable<Element, IVisualElementRenderer> renderers = new ConditionalWeakTable<Element, IVisualElementRenderer>();
        readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> realizedItems = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        readonly List<Dialog> dialogs = new List<Dialog>();
        List<Page> shownPages = new List<Page>();

        public Screen(Phone phone)
        {
            this.phone = phone;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, alertSignal, (page, args) => addDialog(new Dialog
            {
                Kind = "alert",
                Title = args.Title,
                Message = args.Message,
                Buttons = new[] { args.Accept, args.Cancel }.Where(b => b != null).ToList(),
                Answer = button => args.SetResult(button == args.Accept && args.Accept != null)
            }));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, actionSheetSignal, (page, args) => addDialog(new Dialog
            {
                Kind = "action sheet",
                Title = args.Title,
                Buttons = (args.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { args.Destruction, args.Cancel }).Where(b => b != null).ToList(),
                Answer = button => args.SetResult(button)
            }));
        }

        /// <summary>
        /// The dialog on top, or null.
        /// </summary>
        public Dialog Dialog
        {
            get
            {
                lock (dialogs)
                {
                    return dialogs.LastOrDefault();
                }
            }
        }

        void addDialog(Dialog dialog)
        {
            lock (dialogs)
            {
                dialogs.Add(dialog);
            }
        }

        /// <summary>
        /// Closes the dialog with the button's answer (null: dismissed with back).
        /// </summary>
        public void CloseDialog(Dialog dialog, string button)
        {
            lock (dialogs)
            {
                dialogs.Remove(dialog);
            }
            dialog.Answer(button);
        }

        /// <summary>
        /// The system asks the user for runtime permissions.
        /// </summary>
        public void AskPermissions(Activity activity, string[] permissions, int requestCode)
        {
            addDialog(new Dialog
            {
                Kind = "permission",
                Title = "Allow " + phone.AppLabel + " to " + string.Join(" and ", permissions.Select(describePermission)) + "?",
                Buttons = { "Allow", "Don't allow" },
                Answer = button =>
                {
                    Permission result = button == "Allow" ? Permission.Granted : Permission.Denied;
                    activity.SendPermissionsResult(requestCode, permissions, permissions.Select(p => result).ToArray());
                }
            });
        }

        static string describePermission(string permission)
        {
            return permission == Android.Manifest.Permission.PostNotifications ? "send you notifications" : "use " + permission;
        }

        #region Showing pages

        /// <summary>
        /// Does what the platform does for the pages on screen: they are platform enabled (so their
        /// alerts reach the phone), appear and disappear as they are shown and hidden, and each of
        /// their elements gets its exported renderer once.
        /// </summary>
        public void Sync(Activity activity)
        {
            Page main = Xamarin.Forms.Application.Current?.MainPage;
            List<Page> pages = new List<Page>();
            if (main != null)
            {
                addShownPages(main, pages);
            }
            List<Page> popups = PopupNavigation.Instance.PopupStack.Cast<Page>().ToList();
            foreach (Page page in pages.Concat(popups))
            {
                if (!page.IsPlatformEnabled)
                {
                    page.IsPlatformEnabled = true;
                }
            }

            List<Page> old = shownPages;
            shownPages = pages;
            foreach (Page page in old)
            {
                if (!pages.Contains(page))
                {
                    ((IPageController)page).SendDisappearing();
                }
            }
            foreach (Page page in pages)
            {
                if (!old.Contains(page))
                {
                    ((IPageController)page).SendAppearing();
                }
            }

            foreach (Page page in pages.Concat(popups))
            {
                if (page is ContentPage)
                {
                    realizeItems(page);
                    foreach (Element element in descendants(page))
                    {
                        ensureRenderer(element, activity);
                    }
                }
            }
        }

        /// <summary>
        /// The element's descendants now. The app may still be building a page on another thread
        /// (while it starts); then the pages are looked at again on the next round.
        /// </summary>
        static List<Element> descendants(Element root)
        {
            try
            {
                return ((IElementController)root).Descendants().ToList();
            }
            catch (InvalidOperationException)
            {
                return new List<Element>();
            }
            catch (ArgumentException)
            {
                return new List<Element>();
            }
        }

        static void addShownPages(Page page, List<Page> pages)
        {
            pages.Add(page);
            switch (page)
            {
                case FlyoutPage flyoutPage:
                    if (flyoutPage.Flyout != null)
                    {
                        addShownPages(flyoutPage.Flyout, pages);
                    }
                    if (flyoutPage.Detail != null)
                    {
                        addShownPages(flyoutPage.Detail, pages);
                    }
                    break;
                case NavigationPage navigationPage:
                    if (navigationPage.CurrentPage != null)
                    {
                        addShownPages(navigationPage.CurrentPage, pages);
                    }
                    break;
                case TabbedPage tabbedPage:
                    if (tabbedPage.CurrentPage != null)
                    {
                        addShownPages(tabbedPage.CurrentPage, pages);
                    }
                    break;
            }
        }

        void ensureRenderer(Element element, Activity activity)
        {
            if (!(element is VisualElement) || renderers.TryGetValue(element, out _))
            {
                return;
            }
            Type handlerType = Registrar.Registered.GetHandlerType(element.GetType());
            if (handlerType == null || !typeof(IVisualElementRenderer).IsAssignableFrom(handlerType))
            {
                return;
            }
            var renderer = (IVisualElementRenderer)Activator.CreateInstance(handlerType, activity);
            renderers.Add(element, renderer);
            renderer.SetElement((VisualElement)element);
        }

        /// <summary>
        /// The item views of carousels and collections: the shown item and its neighbours, made from
        /// the item template as the platform's list does.
        /// </summary>
        void realizeItems(Element root)
        {
            foreach (ItemsView itemsView in descendants(root).OfType<ItemsView>())
            {
                List<object> items = itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
                Dictionary<object, View> views = realizedItems.GetOrCreateValue(itemsView);
                foreach (object gone in views.Keys.Where(k => !items.Contains(k)).ToList())
                {
                    itemsView.RemoveLogicalChild(views[gone]);
                    views.Remove(gone);
                }
                IEnumerable<object> wanted = items;
                if (itemsView is Xamarin.Forms.CarouselView carousel)
                {
                    wanted = items.Skip(Math.Max(0, carousel.Position - 1)).Take(carousel.Position == 0 ? 2 : 3);
                }
                foreach (object item in wanted)
                {
                    itemView(itemsView, item);
                }
            }
        }

        View itemView(ItemsView itemsView, object item)
        {
            Dictionary<object, View> views = realizedItems.GetOrCreateValue(itemsView);
            if (views.TryGetValue(item, out View view))
            {
                return view;
            }
            DataTemplate template = itemsView.ItemTemplate;
            if (template is DataTemplateSelector selector)
            {
                template = selector.SelectTemplate(item, itemsView);
            }
            view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            views[item] = view;
            itemsView.AddLogicalChild(view);
            return view;
        }

        /// <summary>
        /// The native web view that shows the element, once its renderer made one.
        /// </summary>
        internal Android.Webkit.WebView WebViewOf(Element element)
        {
            return nativeViewOf(element) as Android.Webkit.WebView;
        }

        Android.Views.View nativeViewOf(Element element)
        {
            if (!renderers.TryGetValue(element, out IVisualElementRenderer renderer))
            {
                return null;
            }
            PropertyInfo nativeView = renderer.GetType().GetProperty("NativeView", BindingFlags.Instance | BindingFlags.NonPublic);
            return nativeView?.GetValue(renderer) as Android.Views.View;
        }

        /// <summary>
        /// An edit text draws its underline with its default background, so a background colour of
        /// its own removes it.
        /// </summary>
        bool hasNoUnderline(Element element)
        {
            return nativeViewOf(element) is Android.Widget.EditText editText && editText.BackgroundColor.HasValue;
        }

        #endregion
    }
}
