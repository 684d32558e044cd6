// Stands in for Microsoft.AppCenter.Analytics.Analytics: it prints each tracked event.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        private static bool isEnabled = true;

        public static Task<bool> IsEnabledAsync() => Task.FromResult(isEnabled);

        public static Task SetEnabledAsync(bool enabled)
        {
            isEnabled = enabled;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Unlike App Center, which sends the event to its service, this stub only prints it.
        /// </summary>
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (!isEnabled)
                return;

            if (properties == null)
                Console.WriteLine("[analytics] " + name);
            else
                Console.WriteLine("[analytics] " + name + " {" + string.Join(", ", properties.Select(x => x.Key + "=" + x.Value)) + "}");
        }
    }
}
