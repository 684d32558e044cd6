// Stands in for an Android phone: the main thread, the installed package and the activities of the running app.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms.Platform.Android;
using Stopwatch = System.Diagnostics.Stopwatch;

namespace AndroidDevice
{
    /// <summary>
    /// The phone. Its main thread pumps the app's looper; a second thread plays the user: it waits
    /// until the app is idle, shows the screen and carries out the next command.
    /// </summary>
    public sealed partial class Phone
    {
        const string androidNamespace = "http://schemas.android.com/apk/res/android";

        readonly List<Activity> activities = new List<Activity>();
        readonly ConcurrentQueue<Type> pendingStarts = new ConcurrentQueue<Type>();
        readonly Screen screen;
        Assembly appAssembly;
        Type launcherType;
        Activity resumedActivity;
        string appLabel;
        volatile bool stopped;
        int exitCode;
        long timerBaseline;

        public Phone()
        {
            screen = new Screen(this);
        }

        /// <summary>
        /// The activity in front, or null when the app shows nothing (the home screen).
        /// </summary>
        internal Activity TopActivity
        {
            get
            {
                lock (activities)
                {
                    return activities.LastOrDefault();
                }
            }
        }

        internal string AppLabel => appLabel;

        public int Run(TextReader input)
        {
            install();

            MainLooper.Thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new MainLooperSynchronizationContext());
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => crash(e.ExceptionObject as Exception);

            Activity.ActivityStarted += (from, type) => pendingStarts.Enqueue(type);
            Activity.ActivityFinished += activityFinished;
            Activity.PermissionsRequested += (activity, permissions, requestCode) => screen.AskPermissions(activity, permissions, requestCode);
            Firebase.Messaging.FirebaseMessaging.TokenIssued += token => ThreadPool.QueueUserWorkItem(_ => deliverToken(token));

            timerBaseline = Timer.ActiveCount;
            Thread user = new Thread(() => play(input)) { IsBackground = true, Name = "user" };
            user.Start();

            while (!stopped)
            {
                try
                {
                    MainLooper.RunDue();
                    if (resumedActivity is FormsAppCompatActivity)
                    {
                        screen.Sync(resumedActivity);
                    }
                }
                catch (Exception e)
                {
                    crash(e);
                }
                MainLooper.WaitForWork(20);
            }
            savePermissions();
            Console.Out.Flush();
            return exitCode;
        }

        #region The user

        void play(TextReader input)
        {
            try
            {
                launch();
                settle();
                show();

                string line;
                while (!stopped && (line = input.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0)
                    {
                        continue;
                    }
                    Console.WriteLine("> " + line);
                    execute(line);
                    settle();
                    show();
                }

                // End of input: the app goes to the background and the phone stops.
                if (!stopped)
                {
                    OnMain(pause);
                    settle();
                }
            }
            catch (Exception e)
            {
                crash(e);
            }
            stop(exitCode);
        }

        void show()
        {
            if (!stopped)
            {
                OnMain(() => Console.Write(screen.Render()));
            }
        }

        /// <summary>
        /// Waits until the app is idle: nothing ran on the main thread for a while, nothing is due
        /// there soon (animations tick every 16 ms), no background work is queued or running, and the timers the app
        /// started (delays, request time-outs) are done, or have been running for three quiet seconds.
        /// </summary>
        void settle()
        {
            const int quietNeeded = 250;
            const int timerGrace = 3000;
            const int longest = 60000;
            Stopwatch watch = Stopwatch.StartNew();
            long lastHandled = MainLooper.Handled;
            long lastTimers = Timer.ActiveCount;
            long quietSince = 0;
            while (!stopped && watch.ElapsedMilliseconds < longest)
            {
                Thread.Sleep(10);
                long now = watch.ElapsedMilliseconds;
                long handled = MainLooper.Handled;
                long? due = MainLooper.NextDueIn;
                ThreadPool.GetMaxThreads(out int maxWorkers, out _);
                ThreadPool.GetAvailableThreads(out int availableWorkers, out _);
                long timers = Timer.ActiveCount;
                // A timer that fires or starts counts as activity: its work may not have reached
                // the main thread yet.
                bool busy = handled != lastHandled || timers != lastTimers || (due.HasValue && due.Value <= quietNeeded) || ThreadPool.PendingWorkItemCount > 0 || availableWorkers < maxWorkers;
                lastHandled = handled;
                lastTimers = timers;
                if (busy)
                {
                    quietSince = now;
                    continue;
                }
                long quiet = now - quietSince;
                if (quiet < quietNeeded)
                {
                    continue;
                }
                if (timers <= timerBaseline || quiet >= timerGrace)
                {
                    timerBaseline = timers;
                    return;
                }
            }
        }

        /// <summary>
        /// Runs the action on the main thread and waits for it; its failure crashes the app.
        /// </summary>
        internal void OnMain(Action action)
        {
            Exception failure = null;
            SynchronizationContext context = new MainLooperSynchronizationContext();
            context.Send(_ =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            }, null);
            if (failure != null)
            {
                throw new TargetInvocationException(failure);
            }
        }

        void crash(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Console.WriteLine("!! " + (appLabel ?? "The app") + " has stopped: " + e?.GetType().Name + ": " + e?.Message);
            Console.Error.WriteLine(e);
            stop(1);
        }

        void stop(int code)
        {
            if (stopped)
            {
                return;
            }
            exitCode = code;
            stopped = true;
            MainLooper.Post(() => { });
        }

        #endregion

        #region The package

        /// <summary>
        /// Reads the app's manifest (package, version, label) and the permissions the user granted
        /// in earlier runs.
        /// </summary>
        void install()
        {
            appAssembly = Assembly.Load(typeof(Phone).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "AppAssembly").Value);

            XDocument manifest;
            using (Stream stream = typeof(Phone).Assembly.GetManifestResourceStream("AndroidManifest.xml"))
            {
                manifest = XDocument.Load(stream);
            }
            XNamespace android = androidNamespace;
            XElement root = manifest.Root;
            PackageManager.Installed = new PackageInfo
            {
                PackageName = (string)root.Attribute("package"),
                VersionName = (string)root.Attribute(android + "versionName"),
                VersionCode = int.Parse((string)root.Attribute(android + "versionCode") ?? "1")
            };
            appLabel = (string)root.Element("application")?.Attribute(android + "label") ?? PackageManager.Installed.PackageName;

            if (File.Exists(permissionsFile))
            {
                Activity.SetGrantedPermissions(File.ReadAllLines(permissionsFile).Where(p => p.Length > 0));
            }
        }

        static string permissionsFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), ".android", "permissions");

        void savePermissions()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(permissionsFile));
            File.WriteAllLines(permissionsFile, Activity.GetGrantedPermissions());
        }

        #endregion

        #region Activities

        /// <summary>
        /// Starts the app's process (its Application class) and its launcher activity.
        /// </summary>
        void launch()
        {
            Type applicationType = appAssembly.GetTypes().Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            launcherType = appAssembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            OnMain(() =>
            {
                var application = (Application)Activator.CreateInstance(applicationType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
                application.OnCreate();
            });
            startActivities(launcherType);
        }

        /// <summary>
        /// Creates the activity and any it starts in turn. An activity is created on the user's
        /// thread, which has no synchronization context: the app's constructor waits on work whose
        /// awaits must not need the main thread, which keeps running meanwhile.
        /// </summary>
        void startActivities(Type type)
        {
            pendingStarts.Enqueue(type);
            while (pendingStarts.TryDequeue(out Type next))
            {
                Activity previous = TopActivity;
                Activity activity = (Activity)Activator.CreateInstance(next);
                lock (activities)
                {
                    activities.Add(activity);
                }
                activity.PerformCreate(null);
                // A phone creates activities on its main thread, so the culture the app set for its
                // thread (its locale) is the main thread's.
                var culture = System.Globalization.CultureInfo.CurrentCulture;
                var uiCulture = System.Globalization.CultureInfo.CurrentUICulture;
                OnMain(() =>
                {
                    System.Globalization.CultureInfo.CurrentCulture = culture;
                    System.Globalization.CultureInfo.CurrentUICulture = uiCulture;
                });
                if (activity.IsFinishing)
                {
                    continue;
                }
                if (previous != null && !previous.IsFinishing)
                {
                    OnMain(() => pause(previous));
                    if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    {
                        OnMain(previous.Finish);
                    }
                }
                OnMain(() => resume(activity));
            }
        }

        void activityFinished(Activity activity)
        {
            if (resumedActivity == activity)
            {
                pause(activity);
            }
            bool wasTop;
            Activity top;
            lock (activities)
            {
                wasTop = activities.LastOrDefault() == activity;
                activities.Remove(activity);
                top = activities.LastOrDefault();
            }
            // Back on the activity below, unless the finishing one is still being created.
            if (wasTop && top != null && !pendingStarts.Any() && MainLooper.IsMainThread)
            {
                resume(top);
            }
        }

        void resume(Activity activity)
        {
            if (resumedActivity == activity)
            {
                return;
            }
            resumedActivity = activity;
            activity.PerformResume();
        }

        void pause(Activity activity)
        {
            if (resumedActivity != activity)
            {
                return;
            }
            resumedActivity = null;
            activity.PerformPause();
        }

        /// <summary>
        /// The app goes to the background.
        /// </summary>
        void pause()
        {
            if (resumedActivity != null)
            {
                pause(resumedActivity);
            }
        }

        #endregion

        #region Firebase

        /// <summary>
        /// Hands a new notification token to the app's messaging service, as Firebase does on a
        /// background thread.
        /// </summary>
        void deliverToken(string token)
        {
            try
            {
                foreach (Type type in serviceTypes("com.google.firebase.MESSAGING_EVENT"))
                {
                    var service = (Firebase.Messaging.FirebaseMessagingService)Activator.CreateInstance(type);
                    service.OnNewToken(token);
                }
            }
            catch (Exception e)
            {
                crash(e);
            }
        }

        static IEnumerable<Type> serviceTypes(string action)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type type in types)
                {
                    if (!type.IsAbstract && typeof(Firebase.Messaging.FirebaseMessagingService).IsAssignableFrom(type) && type.GetCustomAttribute<ServiceAttribute>() != null
                        && type.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(action)))
                    {
                        yield return type;
                    }
                }
            }
        }

        #endregion
    }
}
