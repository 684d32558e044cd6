// Stands in for the Android half of Xamarin.Forms: Forms.Init (Forms without a screen) and ExportRendererAttribute.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }

        public ExportRendererAttribute(Type handler, Type target, Type[] supportedVisuals) : base(handler, target, supportedVisuals)
        {
        }
    }

    public static class Forms
    {
        /// <summary>
        /// Starts Forms on the phone: its platform services (main thread, ticker, timers), a phone's
        /// screen and the renderers that the app's assemblies export.
        /// </summary>
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new AndroidPlatformServices(activity);
            Device.Info = new AndroidDeviceInfo();
            // Always a phone here; the library picks the tablet idiom when the device's screen is
            // wide enough.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, AndroidSystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class AndroidPlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();

        readonly global::Android.Content.Context context;

        internal AndroidPlatformServices(global::Android.Content.Context context)
        {
            this.context = context;
        }

        public bool IsInvokeRequired => !global::Android.OS.MainLooper.IsMainThread;

        /// <summary>
        /// Always light here; the library reads the system's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action)
        {
            global::Android.OS.MainLooper.Post(action);
        }

        public Ticker CreateTicker()
        {
            return new AndroidTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>
        /// Font sizes in device-independent units, as the phone's material text sizes.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 14;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Body:
                    return 16;
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Header:
                    return 96;
                case NamedSize.Title:
                    return 24;
                case NamedSize.Subtitle:
                    return 16;
                default:
                    return typeof(Entry).IsAssignableFrom(targetElementType) || typeof(Editor).IsAssignableFrom(targetElementType) ? 18 : 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            HttpResponseMessage response = await http.GetAsync(uri, cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }
            return await response.Content.ReadAsStreamAsync(cancellationToken);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new AndroidIsolatedStorageFile();
        }

        public void OpenUriAction(Uri uri)
        {
            // Only writes the address to the console; the library starts an Android activity that
            // opens the address.
            Console.WriteLine("[browser] " + uri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            long delay = (long)interval.TotalMilliseconds;
            Action run = null;
            run = () =>
            {
                if (callback())
                {
                    global::Android.OS.MainLooper.PostDelayed(run, delay);
                }
            };
            global::Android.OS.MainLooper.PostDelayed(run, delay);
        }

        /// <summary>
        /// Quitting finishes the app's activity.
        /// </summary>
        public void QuitApplication()
        {
            (context as global::Android.App.Activity)?.Finish();
        }

        /// <summary>
        /// Text is measured at about half its font size a character and one and a fifth of it a line.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Unlike the library, which measures the element's native view, this estimates from
            // text length, and other elements get zero size. For example, 20 characters at size 14
            // give a width of 140; with widthConstraint 100 that becomes 2 lines, width 100 and
            // height 2 × 14 × 1.2 = 33.6, with a minimum of 14 by 16.8.
            string text;
            double fontSize;
            switch (view)
            {
                case Label label:
                    text = label.Text ?? label.FormattedText?.ToString();
                    fontSize = label.FontSize;
                    break;
                case Button button:
                    text = button.Text;
                    fontSize = button.FontSize;
                    break;
                case Entry entry:
                    text = string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text;
                    fontSize = entry.FontSize;
                    break;
                case Editor editor:
                    text = string.IsNullOrEmpty(editor.Text) ? editor.Placeholder : editor.Text;
                    fontSize = editor.FontSize;
                    break;
                default:
                    return new SizeRequest(new Size(0, 0));
            }
            double width = (text ?? "").Length * fontSize * 0.5;
            int lines = 1;
            if (!double.IsInfinity(widthConstraint) && widthConstraint > 0 && width > widthConstraint)
            {
                lines = (int)Math.Ceiling(width / widthConstraint);
                width = widthConstraint;
            }
            Size size = new Size(width, lines * fontSize * 1.2);
            return new SizeRequest(size, new Size(Math.Min(width, fontSize), fontSize * 1.2));
        }
    }

    /// <summary>
    /// Ticks about sixty times a second on the main thread while Forms animates.
    /// </summary>
    internal sealed class AndroidTicker : Ticker
    {
        /// <summary>
        /// This ticker uses a fixed 16 ms delay on the main looper; the library's ticker follows
        /// the display's frames through an Android animator. Raising generation on each enable
        /// makes ticks left over from an earlier run stop.
        /// </summary>
        int generation;
        bool enabled;

        protected override void EnableTimer()
        {
            if (enabled)
            {
                return;
            }
            enabled = true;
            int current = ++generation;
            Action tick = null;
            tick = () =>
            {
                if (!enabled || current != generation)
                {
                    return;
                }
                SendSignals();
                if (enabled && current == generation)
                {
                    global::Android.OS.MainLooper.PostDelayed(tick, 16);
                }
            };
            global::Android.OS.MainLooper.PostDelayed(tick, 16);
        }

        protected override void DisableTimer()
        {
            enabled = false;
        }
    }

    /// <summary>
    /// A phone screen of 1080 by 2340 pixels at 420 dpi, turned by the phone's orientation.
    /// </summary>
    internal sealed class AndroidDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// These are fixed values here; the library reads the device's real display metrics.
        /// </summary>
        const double scalingFactor = 2.625;

        public override Size PixelScreenSize => CurrentOrientation.IsLandscape() ? new Size(2340, 1080) : new Size(1080, 2340);

        public override Size ScaledScreenSize => new Size(PixelScreenSize.Width / scalingFactor, PixelScreenSize.Height / scalingFactor);

        public override double ScalingFactor => scalingFactor;
    }

    internal sealed class AndroidSystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            resources[Device.Styles.TitleStyleKey] = textStyle(NamedSize.Title);
            resources[Device.Styles.SubtitleStyleKey] = textStyle(NamedSize.Subtitle);
            resources[Device.Styles.BodyStyleKey] = textStyle(NamedSize.Body);
            resources[Device.Styles.CaptionStyleKey] = textStyle(NamedSize.Caption);
            resources[Device.Styles.ListItemTextStyleKey] = textStyle(NamedSize.Medium);
            resources[Device.Styles.ListItemDetailTextStyleKey] = textStyle(NamedSize.Small);
            return resources;
        }

        static Style textStyle(NamedSize size)
        {
            var style = new Style(typeof(Label));
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(size, typeof(Label)) });
            return style;
        }
    }

    /// <summary>
    /// The app's private files (the Forms image cache) in the phone's storage.
    /// </summary>
    internal sealed class AndroidIsolatedStorageFile : IIsolatedStorageFile
    {
        /// <summary>
        /// Here the store is a folder under the personal folder; the library wraps the platform's
        /// isolated storage for the application.
        /// </summary>
        static string root => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), ".isolated");

        static string full(string path) => Path.Combine(root, path);

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(full(path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(full(path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(full(path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return OpenFileAsync(path, mode, access, FileShare.Read);
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(full(path)));
            return Task.FromResult<Stream>(new FileStream(full(path), mode, access, share));
        }
    }
}
