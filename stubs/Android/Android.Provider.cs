// Stands in for the Android API: Android.Provider (system settings).
using System.Collections.Generic;
using Android.Content;

namespace Android.Provider
{
    public sealed class Settings
    {
        public class Global
        {
            public const string AnimatorDurationScale = "animator_duration_scale";

            /// <summary>
            /// The phone's global settings that differ from their defaults (the phone sets none).
            /// </summary>
            internal static readonly Dictionary<string, float> Values = new Dictionary<string, float>();

            public static float GetFloat(ContentResolver cr, string name, float def)
            {
                lock (Values)
                {
                    return Values.TryGetValue(name, out float value) ? value : def;
                }
            }
        }
    }
}
