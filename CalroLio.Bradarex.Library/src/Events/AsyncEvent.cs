using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.Events
{
    /// <summary>
    /// An event called through its class name. The TEvent type argument gives every event its own
    /// handler list. Handlers are held strongly until they are unsubscribed.
    /// </summary>
    public abstract class AsyncEvent<TEvent, TArgs>
    {
        private static readonly List<Func<object, TArgs, Task>> handlers = new List<Func<object, TArgs, Task>>();

        public static void Set(bool subscribe, Func<object, TArgs, Task> handler)
        {
            if (subscribe)
            {
                Subscribe(handler);
            }
            else
            {
                Unsubscribe(handler);
            }
        }

        /// <summary>
        /// A handler that is already subscribed is not added a second time.
        /// </summary>
        public static void Subscribe(Func<object, TArgs, Task> handler)
        {
            lock (handlers)
            {
                if (!handlers.Contains(handler))
                {
                    handlers.Add(handler);
                }
            }
        }

        public static void Unsubscribe(Func<object, TArgs, Task> handler)
        {
            lock (handlers)
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// The handlers run one after the other, in the order they subscribed.
        /// </summary>
        public static async Task Fire(object sender, TArgs args)
        {
            Func<object, TArgs, Task>[] current;
            lock (handlers)
            {
                current = handlers.ToArray();
            }

            foreach (var handler in current)
            {
                await handler(sender, args);
            }
        }

        public static void FireAndForget(object sender, TArgs args)
        {
            _ = Fire(sender, args);
        }
    }

    /// <summary>
    /// An event whose handlers answer. Fire returns the answer of the last handler, or the default
    /// value when nobody listens.
    /// </summary>
    public abstract class AsyncEvent<TEvent, TArgs, TResult>
    {
        private static readonly List<Func<object, TArgs, Task<TResult>>> handlers = new List<Func<object, TArgs, Task<TResult>>>();

        public static void Subscribe(Func<object, TArgs, Task<TResult>> handler)
        {
            lock (handlers)
            {
                if (!handlers.Contains(handler))
                {
                    handlers.Add(handler);
                }
            }
        }

        public static void Unsubscribe(Func<object, TArgs, Task<TResult>> handler)
        {
            lock (handlers)
            {
                handlers.Remove(handler);
            }
        }

        public static async Task<TResult> Fire(object sender, TArgs args)
        {
            Func<object, TArgs, Task<TResult>>[] current;
            lock (handlers)
            {
                current = handlers.ToArray();
            }

            TResult result = default;
            foreach (var handler in current)
            {
                result = await handler(sender, args);
            }

            return result;
        }
    }
}
