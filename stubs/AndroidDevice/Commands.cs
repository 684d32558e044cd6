// Stands in for the user of an Android phone: each command of standard input is a tap, typing, a swipe or a button of the phone.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Android.Webkit;
using Java.Interop;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using WebView = Android.Webkit.WebView;

namespace AndroidDevice
{
    public sealed partial class Phone
    {
        void execute(string line)
        {
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (command)
            {
                case "tap":
                    OnMain(() => tap(rest));
                    break;
                case "type":
                    OnMain(() => type(rest));
                    break;
                case "toggle":
                    OnMain(() => toggle(rest));
                    break;
                case "pick":
                    OnMain(() => pick(rest));
                    break;
                case "swipe":
                    OnMain(() => swipe(rest));
                    break;
                case "refresh":
                    OnMain(refresh);
                    break;
                case "answer":
                    OnMain(() => answer(rest));
                    break;
                case "menu":
                    OnMain(menu);
                    break;
                case "back":
                    OnMain(back);
                    break;
                case "rotate":
                    OnMain(rotate);
                    break;
                case "sleep":
                    OnMain(pause);
                    break;
                case "resume":
                    if (TopActivity == null)
                    {
                        startActivities(launcherType);
                    }
                    else
                    {
                        OnMain(() => resume(TopActivity));
                    }
                    break;
                case "token":
                    Firebase.Messaging.FirebaseMessaging.NewToken();
                    break;
                case "wait":
                    if (int.TryParse(rest, out int milliseconds))
                    {
                        Thread.Sleep(milliseconds);
                    }
                    else
                    {
                        say("wait takes milliseconds");
                    }
                    break;
                case "js":
                    js(rest);
                    break;
                case "look":
                    OnMain(() => look(rest));
                    break;
                default:
                    say("unknown command: " + command);
                    break;
            }
        }

        static void say(string text)
        {
            Console.WriteLine("! " + text);
        }

        #region Finding elements

        /// <summary>
        /// The shown element called X: by its x:Name, else by its shown text (exactly, then in any
        /// case), else by its kind when only one of that kind is shown.
        /// </summary>
        static Shown find(IEnumerable<Shown> shown, string x, Func<Shown, bool> fits = null)
        {
            List<Shown> candidates = shown.Where(s => fits == null || fits(s)).ToList();
            return candidates.FirstOrDefault(s => s.Name == x)
                ?? candidates.FirstOrDefault(s => s.Text == x || s.Placeholder == x)
                ?? candidates.FirstOrDefault(s => string.Equals(s.Text, x, StringComparison.OrdinalIgnoreCase) || string.Equals(s.Placeholder, x, StringComparison.OrdinalIgnoreCase))
                ?? (candidates.Count(s => s.Kind == x) == 1 ? candidates.First(s => s.Kind == x) : null);
        }

        /// <summary>
        /// A dialog takes every touch; true when one is open (and the user was told).
        /// </summary>
        bool dialogInTheWay()
        {
            if (screen.Dialog != null)
            {
                say("a dialog is open: answer it first");
                return true;
            }
            return false;
        }

        static bool usable(Shown shown, string x)
        {
            if (shown == null)
            {
                say("nothing called \"" + x + "\" on the screen");
                return false;
            }
            if (shown.Element is VisualElement visual && (!visual.IsEnabled || visual.InputTransparent))
            {
                say("\"" + x + "\" is disabled");
                return false;
            }
            if (shown.Element is MenuItem menuItem && !menuItem.IsEnabled)
            {
                say("\"" + x + "\" is disabled");
                return false;
            }
            return true;
        }

        #endregion

        #region Commands

        void tap(string x)
        {
            Dialog dialog = screen.Dialog;
            if (dialog != null && dialog.Buttons.Contains(x))
            {
                screen.CloseDialog(dialog, x);
                return;
            }
            if (dialogInTheWay())
            {
                return;
            }
            Capture capture = screen.Capture();
            // A real touch lands at a point and hits whatever is drawn there; here the element is
            // chosen by name or text from the capture, with the ones that have a tap action tried
            // first, so an element lying under another can still be tapped.
            Shown shown = find(capture.Elements, x, s => s.Tap != null) ?? find(capture.Elements, x);
            if (!usable(shown, x))
            {
                return;
            }
            if (shown.Tap == null)
            {
                say("tapping \"" + x + "\" does nothing");
                return;
            }
            shown.Tap();
        }

        void type(string rest)
        {
            if (dialogInTheWay())
            {
                return;
            }
            Capture capture = screen.Capture();
            string[] words = rest.Split(' ');
            for (int count = words.Length; count >= 1; count--)
            {
                string x = string.Join(" ", words.Take(count));
                Shown shown = find(capture.Elements, x, s => s.Element is InputView);
                if (shown != null)
                {
                    if (usable(shown, x))
                    {
                        ((IElementController)shown.Element).SetValueFromRenderer(InputView.TextProperty, string.Join(" ", words.Skip(count)));
                    }
                    return;
                }
            }
            say("no input called \"" + rest + "\" on the screen");
        }

        void toggle(string x)
        {
            if (dialogInTheWay())
            {
                return;
            }
            Capture capture = screen.Capture();
            Shown shown = find(capture.Elements, x, s => s.Element is Switch || s.Element is CheckBox);
            if (shown == null)
            {
                // The label beside a switch names it (the switch sits in its layout or one around it).
                Shown label = find(capture.Elements, x, s => s.Element is Label);
                Element beside = null;
                for (Element parent = label?.Element.Parent; beside == null && parent is Layout<View> layout; parent = parent.Parent)
                {
                    beside = layout.Children.FirstOrDefault(c => c is Switch || c is CheckBox);
                }
                shown = capture.Elements.FirstOrDefault(s => s.Element == beside);
            }
            if (!usable(shown, x))
            {
                return;
            }
            IElementController controller = shown.Element;
            if (shown.Element is Switch toggle)
            {
                controller.SetValueFromRenderer(Switch.IsToggledProperty, !toggle.IsToggled);
            }
            else if (shown.Element is CheckBox checkBox)
            {
                controller.SetValueFromRenderer(CheckBox.IsCheckedProperty, !checkBox.IsChecked);
            }
        }

        void pick(string rest)
        {
            if (dialogInTheWay())
            {
                return;
            }
            int space = rest.LastIndexOf(' ');
            if (space < 0 || !int.TryParse(rest.Substring(space + 1), out int index))
            {
                say("pick takes a picker and an item number");
                return;
            }
            string x = rest.Substring(0, space);
            Shown shown = find(screen.Capture().Elements, x, s => s.Element is Picker);
            if (!usable(shown, x))
            {
                return;
            }
            Picker picker = (Picker)shown.Element;
            if (index < 0 || index >= picker.Items.Count)
            {
                say("\"" + x + "\" has no item " + index);
                return;
            }
            ((IElementController)picker).SetValueFromRenderer(Picker.SelectedIndexProperty, index);
        }

        void swipe(string rest)
        {
            if (dialogInTheWay())
            {
                return;
            }
            if (!int.TryParse(rest, out int position))
            {
                say("swipe takes a position");
                return;
            }
            Shown shown = screen.Capture().Elements.FirstOrDefault(s => s.Element is Xamarin.Forms.CarouselView);
            if (shown == null)
            {
                say("no carousel on the screen");
                return;
            }
            Xamarin.Forms.CarouselView carousel = (Xamarin.Forms.CarouselView)shown.Element;
            int count = carousel.ItemsSource?.Cast<object>().Count() ?? 0;
            if (position < 0 || position >= count)
            {
                say("the carousel has no position " + position);
                return;
            }
            ((IElementController)carousel).SetValueFromRenderer(Xamarin.Forms.CarouselView.PositionProperty, position);
        }

        void refresh()
        {
            if (dialogInTheWay())
            {
                return;
            }
            Shown shown = screen.Capture().Elements.FirstOrDefault(s => s.Element is RefreshView);
            if (shown == null)
            {
                say("nothing to pull down on the screen");
                return;
            }
            RefreshView refreshView = (RefreshView)shown.Element;
            if (!refreshView.IsEnabled || refreshView.IsRefreshing)
            {
                return;
            }
            ((IElementController)refreshView).SetValueFromRenderer(RefreshView.IsRefreshingProperty, true);
        }

        void answer(string button)
        {
            Dialog dialog = screen.Dialog;
            if (dialog == null)
            {
                say("no dialog is open");
                return;
            }
            string chosen = dialog.Buttons.FirstOrDefault(b => b == button) ?? dialog.Buttons.FirstOrDefault(b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase));
            if (chosen == null)
            {
                say("the dialog has no button \"" + button + "\"");
                return;
            }
            screen.CloseDialog(dialog, chosen);
        }

        void menu()
        {
            if (dialogInTheWay())
            {
                return;
            }
            Capture capture = screen.Capture();
            FlyoutPage flyout = capture.Flyout;
            if (flyout == null || Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
            {
                say("no menu on the screen");
                return;
            }
            if (!flyout.IsPresented && !flyout.IsGestureEnabled)
            {
                say("the menu cannot be opened here");
                return;
            }
            ((IElementController)flyout).SetValueFromRenderer(FlyoutPage.IsPresentedProperty, !flyout.IsPresented);
        }

        void back()
        {
            Dialog dialog = screen.Dialog;
            if (dialog != null)
            {
                screen.CloseDialog(dialog, null);
                return;
            }
            if (TopActivity == null)
            {
                say("the app is not open");
                return;
            }
            TopActivity.OnBackPressed();
        }

        void rotate()
        {
            bool landscape = DeviceDisplay.MainDisplayInfo.Orientation != DisplayOrientation.Landscape;
            try
            {
                Device.Info.CurrentOrientation = landscape ? DeviceOrientation.Landscape : DeviceOrientation.Portrait;
            }
            catch (InvalidOperationException)
            {
                // Forms is not started yet: only the display turns.
            }
            DeviceDisplay.SetOrientation(landscape ? DisplayOrientation.Landscape : DisplayOrientation.Portrait);
        }

        /// <summary>
        /// What the eye sees of a shown element beyond its text: its background and text colours
        /// (with the names the app's resources give them), bold, underlined or struck through.
        /// </summary>
        void look(string x)
        {
            Shown shown = find(screen.Capture().Elements, x);
            if (shown == null)
            {
                say("nothing called \"" + x + "\" on the screen");
                return;
            }
            List<string> parts = new List<string>();
            if (shown.Element is VisualElement visual && visual.BackgroundColor != Color.Default)
            {
                parts.Add("background " + colour(visual.BackgroundColor));
            }
            if (shown.Element is Label label)
            {
                if (label.TextColor != Color.Default)
                {
                    parts.Add("text " + colour(label.TextColor));
                }
                if (label.FontAttributes.HasFlag(FontAttributes.Bold))
                {
                    parts.Add("bold");
                }
                if (label.TextDecorations.HasFlag(TextDecorations.Underline))
                {
                    parts.Add("underlined");
                }
                if (label.TextDecorations.HasFlag(TextDecorations.Strikethrough))
                {
                    parts.Add("struck through");
                }
            }
            Console.WriteLine("[look] " + shown.Line + ": " + (parts.Count == 0 ? "plain" : string.Join(", ", parts)));
        }

        static string colour(Color color)
        {
            string hex = "#" + string.Concat(new[] { color.R, color.G, color.B }.Select(v => ((int)Math.Round(v * 255)).ToString("X2")));
            IEnumerable<string> names = Xamarin.Forms.Application.Current.Resources.Where(r => r.Value is Color c && c == color).Select(r => r.Key);
            return hex + (names.Any() ? " (" + string.Join("/", names.OrderBy(n => n, StringComparer.Ordinal)) + ")" : "");
        }

        /// <summary>
        /// The shown web view's page calls bradarexApp(text). The function is whatever the app's
        /// scripts defined it as: a call of one of the page's Java objects (its JavaScript
        /// interfaces), which runs, as on Android, on a background thread.
        /// </summary>
        void js(string text)
        {
            object bridge = null;
            MethodInfo method = null;
            OnMain(() =>
            {
                if (dialogInTheWay())
                {
                    return;
                }
                WebView webView = screen.Capture().Elements.Select(s => screen.WebViewOf(s.Element)).FirstOrDefault(w => w != null);
                if (webView == null)
                {
                    say("no web page on the screen");
                    return;
                }
                // No JavaScript runs here. The function is found by matching this pattern against
                // the page's script texts, so only a one-line body that passes its argument to one
                // object's method is recognised. A real WebView would run whatever body the
                // function has.
                Regex definition = new Regex(@"function\s+bradarexApp\s*\(\s*(\w+)\s*\)\s*\{\s*(\w+)\.(\w+)\(\s*\1\s*\)\s*;?\s*\}");
                Match match = webView.Scripts.Select(s => definition.Match(s)).LastOrDefault(m => m.Success);
                if (match == null)
                {
                    say("the page has no bradarexApp function");
                    return;
                }
                if (!webView.JavascriptInterfaces.TryGetValue(match.Groups[2].Value, out Java.Lang.Object target))
                {
                    say("the page has no object " + match.Groups[2].Value);
                    return;
                }
                string name = match.Groups[3].Value;
                method = target.GetType().GetMethods().FirstOrDefault(m => m.GetCustomAttribute<JavascriptInterfaceAttribute>() != null
                    && (m.GetCustomAttribute<ExportAttribute>()?.Name ?? m.Name) == name && m.GetParameters().Length == 1);
                if (method == null)
                {
                    say(match.Groups[2].Value + " has no method " + name);
                    return;
                }
                bridge = target;
            });
            if (bridge == null)
            {
                return;
            }
            Exception failure = null;
            Thread javaBridge = new Thread(() =>
            {
                try
                {
                    method.Invoke(bridge, new object[] { text });
                }
                catch (Exception e)
                {
                    failure = e;
                }
            }) { Name = "JavaBridge" };
            javaBridge.Start();
            javaBridge.Join();
            if (failure != null)
            {
                throw failure;
            }
        }

        #endregion
    }
}
