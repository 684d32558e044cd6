using System;
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Events
{
    /// <summary>
    /// An event with void handlers, called through its class name. The TEvent type argument gives
    /// every event its own handler list.
    /// </summary>
    public abstract class SyncEvent<TEvent, TArgs>
    {
        private static readonly List<Action<object, TArgs>> handlers = new List<Action<object, TArgs>>();

        /// <summary>
        /// A handler that is already subscribed is not added a second time.
        /// </summary>
        public static void Set(bool subscribe, Action<object, TArgs> handler)
        {
            lock (handlers)
            {
                if (!subscribe)
                {
                    handlers.Remove(handler);
                }
                else if (!handlers.Contains(handler))
                {
                    handlers.Add(handler);
                }
            }
        }

        public static void Fire(object sender, TArgs args)
        {
            Action<object, TArgs>[] current;
            lock (handlers)
            {
                current = handlers.ToArray();
            }

            foreach (var handler in current)
            {
                handler(sender, args);
            }
        }
    }
}
