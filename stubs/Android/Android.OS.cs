// Stands in for the Android API: Android.OS (build information, bundles and the main thread's looper).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        public Bundle()
        {
        }
    }

    public interface IBinder : Android.Runtime.IJavaObject
    {
    }

    public enum BuildVersionCodes
    {
        Kitkat = 19,
        M = 23,
        Tiramisu = 33
    }

    public class Build : Java.Lang.Object
    {
        public static string Manufacturer => "Stand-in";

        public static string Model => "AndroidDevice";

        public class VERSION : Java.Lang.Object
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;

            public static string Release => "13";
        }
    }

    /// <summary>
    /// The main thread's message queue: work posted from any thread (now or after a delay) runs on the
    /// thread that pumps it.
    /// </summary>
    internal static class MainLooper
    {
        sealed class Message
        {
            public long Due;
            public long Order;
            public Action Action;
        }

        static readonly object gate = new object();
        static readonly List<Message> messages = new List<Message>();
        static readonly AutoResetEvent posted = new AutoResetEvent(false);
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static long order;

        /// <summary>
        /// The thread that pumps the queue; null until the phone starts one.
        /// </summary>
        internal static Thread Thread { get; set; }

        internal static bool IsMainThread => Thread == null || Thread.CurrentThread == Thread;

        internal static long Now => clock.ElapsedMilliseconds;

        /// <summary>
        /// Counts every message that ran, so a watcher can tell whether anything happened.
        /// </summary>
        internal static long Handled { get; private set; }

        internal static void Post(Action action)
        {
            PostDelayed(action, 0);
        }

        internal static void PostDelayed(Action action, long delayMilliseconds)
        {
            lock (gate)
            {
                messages.Add(new Message { Due = Now + Math.Max(0, delayMilliseconds), Order = order++, Action = action });
            }
            posted.Set();
        }

        /// <summary>
        /// Milliseconds until the next message is due (0 when one is due now), or null when the queue is empty.
        /// </summary>
        internal static long? NextDueIn
        {
            get
            {
                lock (gate)
                {
                    if (messages.Count == 0)
                    {
                        return null;
                    }
                    long due = long.MaxValue;
                    foreach (Message message in messages)
                    {
                        due = Math.Min(due, message.Due);
                    }
                    return Math.Max(0, due - Now);
                }
            }
        }

        /// <summary>
        /// Runs the messages that are due, in posting order. Returns how many ran.
        /// </summary>
        internal static int RunDue()
        {
            int count = 0;
            while (true)
            {
                Message next = null;
                lock (gate)
                {
                    long now = Now;
                    foreach (Message message in messages)
                    {
                        if (message.Due <= now && (next == null || message.Due < next.Due || (message.Due == next.Due && message.Order < next.Order)))
                        {
                            next = message;
                        }
                    }
                    if (next == null)
                    {
                        return count;
                    }
                    messages.Remove(next);
                }
                next.Action();
                Handled++;
                count++;
            }
        }

        /// <summary>
        /// Blocks until a message is posted or is due, at most the given time.
        /// </summary>
        internal static void WaitForWork(int maxMilliseconds)
        {
            long? dueIn = NextDueIn;
            int wait = dueIn.HasValue ? (int)Math.Min(dueIn.Value, maxMilliseconds) : maxMilliseconds;
            if (wait > 0)
            {
                posted.WaitOne(wait);
            }
        }
    }

    /// <summary>
    /// The main thread's synchronization context: continuations go back through the looper.
    /// </summary>
    internal sealed class MainLooperSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state)
        {
            MainLooper.Post(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (MainLooper.IsMainThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim(false))
            {
                MainLooper.Post(() =>
                {
                    try
                    {
                        d(state);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }
}
