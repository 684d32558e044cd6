// Stands in for an Android phone's screen: what the user sees, as lines of text, and what each shown element does when tapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace AndroidDevice
{
    /// <summary>
    /// What the screen shows: the page on top, its bars and its elements.
    /// </summary>
    internal sealed class Capture
    {
        public Page Page;
        public string Header;
        public List<string> Bars = new List<string>();
        public List<Shown> Elements = new List<Shown>();
        public FlyoutPage Flyout;
        public NavigationPage Navigation;
        public TabbedPage Tabs;
    }

    internal sealed partial class Screen
    {
        static readonly FieldInfo nameScopeValues = typeof(NameScope).GetField("_values", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly FieldInfo tappedHandlers = typeof(TapGestureRecognizer).GetField("Tapped", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// The screen as text: the page on top with its elements, then any dialog.
        /// </summary>
        public string Render()
        {
            Capture capture = Capture();
            StringBuilder text = new StringBuilder();
            text.AppendLine("=== " + capture.Header + (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape ? " [landscape]" : "") + " ===");
            foreach (string bar in capture.Bars)
            {
                text.AppendLine(bar);
            }
            // Tabs and toolbar items show in the bars, not as lines of their own.
            foreach (Shown shown in capture.Elements.Where(s => s.Line != null))
            {
                text.AppendLine("  " + shown.Line);
                if (shown.Extra != null)
                {
                    foreach (string line in shown.Extra)
                    {
                        text.AppendLine("    | " + line);
                    }
                }
            }
            Dialog dialog = Dialog;
            if (dialog != null)
            {
                text.AppendLine("[" + dialog.Kind + "] " + dialog.Title);
                if (!string.IsNullOrEmpty(dialog.Message))
                {
                    text.AppendLine("  " + dialog.Message.Replace("\n", "\n  "));
                }
                text.AppendLine("  " + string.Join(" ", dialog.Buttons.Select(b => "[" + b + "]")));
            }
            return text.ToString();
        }

        /// <summary>
        /// Works out what is on screen: the top popup, else the side menu when open, else the
        /// shown page (a navigation page's current page, a tabbed page's current tab).
        /// </summary>
        public Capture Capture()
        {
            Capture capture = new Capture();
            Android.App.Activity activity = phone.TopActivity;
            if (activity == null)
            {
                capture.Header = "home screen";
                return capture;
            }
            Page main = (activity as FormsAppCompatActivity)?.LoadedApplication?.MainPage;
            if (main == null)
            {
                capture.Header = phone.AppLabel + " (" + activity.GetType().Name + ")";
                return capture;
            }

            Page page = main;
            while (page != null)
            {
                if (page is FlyoutPage flyout)
                {
                    capture.Flyout = flyout;
                    page = flyout.IsPresented ? flyout.Flyout : flyout.Detail;
                }
                else if (page is NavigationPage navigation)
                {
                    capture.Navigation = navigation;
                    page = navigation.CurrentPage;
                }
                else if (page is TabbedPage tabs)
                {
                    capture.Tabs = tabs;
                    page = tabs.CurrentPage;
                }
                else
                {
                    break;
                }
            }

            IReadOnlyList<Rg.Plugins.Popup.Pages.PopupPage> popups = PopupNavigation.Instance.PopupStack;
            bool inPopup = popups.Count > 0;
            if (inPopup)
            {
                page = popups[popups.Count - 1];
            }
            if (page == null)
            {
                capture.Header = phone.AppLabel;
                return capture;
            }
            capture.Page = page;
            capture.Header = (inPopup ? "popup " : "") + (string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title + " (" + page.GetType().Name + ")");

            bool menuShown = capture.Flyout != null && capture.Flyout.IsPresented;
            if (!inPopup && !menuShown)
            {
                addBars(capture, page);
            }

            Dictionary<object, string> names = new Dictionary<object, string>();
            collectNames(page, names);
            if (page is ContentPage contentPage && contentPage.Content != null)
            {
                walk(contentPage.Content, capture.Elements, names);
            }
            return capture;
        }

        void addBars(Capture capture, Page page)
        {
            if (capture.Navigation != null && NavigationPage.GetHasNavigationBar(page))
            {
                string left = "";
                if (capture.Navigation.Navigation.NavigationStack.Count > 1 && NavigationPage.GetHasBackButton(page))
                {
                    left = "< " + (NavigationPage.GetBackButtonTitle(page) ?? "back") + " | ";
                }
                else if (capture.Flyout != null && capture.Flyout.IsGestureEnabled)
                {
                    left = "≡ menu | ";
                }
                capture.Bars.Add("[bar] " + left + (page.Title ?? capture.Navigation.Title));
            }
            if (capture.Tabs != null)
            {
                List<string> titles = new List<string>();
                foreach (Page tab in capture.Tabs.Children)
                {
                    titles.Add(tab == capture.Tabs.CurrentPage ? "*" + tab.Title + "*" : tab.Title);
                    Page target = tab;
                    capture.Elements.Add(new Shown { Element = tab, Kind = "Tab", Text = tab.Title, Line = null, Tap = () => capture.Tabs.CurrentPage = target });
                }
                capture.Bars.Add("[tabs] " + string.Join(" | ", titles));
            }
            foreach (ToolbarItem item in page.ToolbarItems)
            {
                ToolbarItem target = item;
                capture.Elements.Add(new Shown { Element = item, Kind = "ToolbarItem", Text = item.Text, Line = null, Tap = () => ((IMenuItemController)target).Activate() });
                capture.Bars.Add("[toolbar] " + item.Text + (item.IsEnabled ? "" : " disabled"));
            }
        }

        #region Elements

        static void collectNames(Element root, Dictionary<object, string> names)
        {
            foreach (Element element in new[] { root }.Concat(((IElementController)root).Descendants()))
            {
                if (NameScope.GetNameScope(element) is NameScope scope && nameScopeValues?.GetValue(scope) is IDictionary values)
                {
                    // The root's own name in its scope is the name it gives itself, not one its page gives it.
                    foreach (DictionaryEntry entry in values)
                    {
                        if (entry.Key != element)
                        {
                            names.TryAdd(entry.Key, (string)entry.Value);
                        }
                    }
                }
                for (Type type = element.GetType(); type != null && type.Assembly != typeof(Element).Assembly; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (typeof(Element).IsAssignableFrom(field.FieldType) && !field.Name.Contains('<') && field.GetValue(element) is Element value && value != element)
                        {
                            names.TryAdd(value, field.Name);
                        }
                    }
                }
            }
        }

        void walk(Element element, List<Shown> shown, Dictionary<object, string> names)
        {
            // Only IsVisible and opacity hide an element here. Unlike a real screen, elements that
            // are scrolled out of view, clipped or covered by others still count as shown.
            if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity <= 0))
            {
                return;
            }
            names.TryGetValue(element, out string name);
            Shown item = new Shown { Element = element, Kind = kindOf(element), Name = name };

            Action tap = tapOf(element);
            if (tap != null)
            {
                item.Tap = tap;
                // Its words, or else the pictures it shows.
                List<string> texts = textsOf(element, false).Where(t => !string.IsNullOrEmpty(t)).ToList();
                item.Text = string.Join(" ", texts.Count > 0 ? texts : textsOf(element, true).Where(t => !string.IsNullOrEmpty(t)));
                // A row of a list shown in bold (the selected item of a menu) says so.
                add(shown, item, element is Layout<View> && isBold(element) ? "[tap] bold" : "[tap]");
                return;
            }

            Android.Webkit.WebView webView = WebViewOf(element);
            string html = webView != null ? webView.Data : element.GetType().GetProperty("Html")?.GetValue(element) as string;
            if (webView != null || html != null)
            {
                item.Extra = HtmlText.Lines(html);
                add(shown, item, webView == null ? "(no web view)" : null);
                return;
            }

            switch (element)
            {
                case Label label:
                    item.Text = labelText(label);
                    add(shown, item);
                    return;
                case Button button:
                    item.Text = button.Text;
                    item.Tap = () =>
                    {
                        IButtonController controller = button;
                        controller.SendPressed();
                        controller.SendReleased();
                        controller.SendClicked();
                    };
                    add(shown, item);
                    return;
                case InputView input:
                    string text = input.Text ?? "";
                    item.Text = input is Entry entry && entry.IsPassword ? new string('•', text.Length) : text;
                    item.Placeholder = (input as Entry)?.Placeholder ?? (input as Editor)?.Placeholder;
                    string detail = string.IsNullOrEmpty(item.Placeholder) ? null : "placeholder \"" + item.Placeholder + "\"";
                    if (hasNoUnderline(input))
                    {
                        detail = (detail == null ? "" : detail + " ") + "no underline";
                    }
                    add(shown, item, detail);
                    return;
                case Switch toggle:
                    add(shown, item, toggle.IsToggled ? "on" : "off");
                    return;
                case CheckBox checkBox:
                    add(shown, item, checkBox.IsChecked ? "checked" : "unchecked");
                    return;
                case Picker picker:
                    item.Text = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "";
                    add(shown, item, (string.IsNullOrEmpty(picker.Title) ? "" : "title \"" + picker.Title + "\" ") + "items " + string.Join(", ", picker.Items.Select((t, i) => i + "=" + t)));
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                    {
                        add(shown, item, "running");
                    }
                    return;
                case ProgressBar progress:
                    add(shown, item, Math.Round(progress.Progress * 100) + "%");
                    return;
                case RefreshView refresh:
                    add(shown, item, refresh.IsRefreshing ? "refreshing" : null);
                    break;
                case Xamarin.Forms.CarouselView carousel:
                    List<object> items = carousel.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
                    add(shown, item, "item " + (carousel.Position + 1) + " of " + items.Count);
                    if (carousel.Position >= 0 && carousel.Position < items.Count)
                    {
                        View current = itemView(carousel, items[carousel.Position]);
                        collectNames(current, names);
                        walk(current, shown, names);
                    }
                    return;
                case ItemsView itemsView:
                    add(shown, item);
                    // Every item of the source is built and listed. A real CollectionView or
                    // ListView on Android creates only the rows that fit on the screen.
                    foreach (object each in itemsView.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
                    {
                        View view = itemView(itemsView, each);
                        collectNames(view, names);
                        walk(view, shown, names);
                    }
                    return;
            }

            IReadOnlyList<Element> children = ((IElementController)element).LogicalChildren;
            if (children.Count == 0)
            {
                // A leaf of another kind (an image, a box): shown when it is named or shows a picture;
                // an empty layout shows nothing.
                string source = imageSourceOf(element);
                if ((name != null && !(element is Layout)) || source != null)
                {
                    item.Text = source;
                    add(shown, item);
                }
                return;
            }
            foreach (Element child in children.ToList())
            {
                walk(child, shown, names);
            }
        }

        static void add(List<Shown> shown, Shown item, string detail = null)
        {
            List<string> parts = new List<string> { item.Kind };
            if (item.Name != null)
            {
                parts.Add(item.Name);
            }
            if (item.Text != null)
            {
                parts.Add("\"" + item.Text.Replace("\n", "\\n") + "\"");
            }
            if (detail != null)
            {
                parts.Add(detail);
            }
            if (item.Element is VisualElement visual && !visual.IsEnabled)
            {
                parts.Add("disabled");
            }
            item.Line = string.Join(" ", parts);
            shown.Add(item);
        }

        static string kindOf(Element element)
        {
            string kind = element.GetType().Name;
            int tick = kind.IndexOf('`');
            return tick < 0 ? kind : kind.Substring(0, tick);
        }

        /// <summary>
        /// What a tap on the element does through its tap gestures, or null when it has none.
        /// </summary>
        static Action tapOf(Element element)
        {
            if (!(element is View view))
            {
                return null;
            }
            List<TapGestureRecognizer> taps = view.GestureRecognizers.OfType<TapGestureRecognizer>()
                .Where(t => t.NumberOfTapsRequired <= 1 && (t.Command != null || tappedHandlers?.GetValue(t) != null))
                .ToList();
            if (taps.Count == 0)
            {
                return null;
            }
            return () =>
            {
                foreach (TapGestureRecognizer tap in taps)
                {
                    tap.SendTapped(view);
                }
            };
        }

        /// <summary>
        /// The texts shown inside an element, in order (or the names of the pictures it shows).
        /// </summary>
        IEnumerable<string> textsOf(Element element, bool pictures)
        {
            if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity <= 0))
            {
                yield break;
            }
            switch (element)
            {
                case Label label:
                    yield return labelText(label);
                    yield break;
                case Button button:
                    yield return button.Text;
                    yield break;
                case InputView input:
                    yield return input.Text;
                    yield break;
            }
            IReadOnlyList<Element> children = ((IElementController)element).LogicalChildren;
            if (children.Count == 0)
            {
                if (pictures)
                {
                    yield return imageSourceOf(element);
                }
                yield break;
            }
            foreach (Element child in children.ToList())
            {
                foreach (string text in textsOf(child, pictures))
                {
                    yield return text;
                }
            }
        }

        static bool isBold(Element element)
        {
            return element is Label label ? label.FontAttributes.HasFlag(FontAttributes.Bold) : ((IElementController)element).LogicalChildren.Any(isBold);
        }

        static string labelText(Label label)
        {
            string text = label.FormattedText != null ? label.FormattedText.ToString() : label.Text;
            if (text == null)
            {
                return null;
            }
            switch (label.TextTransform)
            {
                case TextTransform.Uppercase:
                    return text.ToUpperInvariant();
                case TextTransform.Lowercase:
                    return text.ToLowerInvariant();
                default:
                    return text;
            }
        }

        /// <summary>
        /// Names the picture an image shows: its file, its address, or the embedded resource it
        /// is read from.
        /// </summary>
        static string imageSourceOf(Element element)
        {
            object source = element.GetType().GetProperty("Source")?.GetValue(element);
            switch (source)
            {
                case FileImageSource file:
                    return file.File;
                case UriImageSource uri:
                    return uri.Uri?.ToString();
                case StreamImageSource stream:
                    return resourceNameIn(stream.Stream, 3) ?? "image";
                case null:
                    return null;
                default:
                    return "image";
            }
        }

        /// <summary>
        /// The embedded resource a stream source reads ("icon_x.png"), found in the captured values
        /// of its delegates.
        /// </summary>
        static string resourceNameIn(Delegate source, int depth)
        {
            object target = source?.Target;
            if (target == null || depth == 0)
            {
                return null;
            }
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value = field.GetValue(target);
                if (value is string resource && resource.Contains('.'))
                {
                    string[] parts = resource.Split('.');
                    return parts[parts.Length - 2] + "." + parts[parts.Length - 1];
                }
                if (value is Delegate inner && resourceNameIn(inner, depth - 1) is string name)
                {
                    return name;
                }
            }
            return null;
        }

        #endregion
    }
}
