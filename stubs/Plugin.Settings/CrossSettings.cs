// Stands in for Plugin.Settings.CrossSettings: the settings are kept in a file in the phone's storage folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();

        private class FileSettings : ISettings
        {
            private readonly object fileLock = new object();

            /// <summary>
            /// Unlike Plugin.Settings, which keeps values in the platform's preferences store, this
            /// stub writes them as text lines to this file.
            /// </summary>
            private static string filePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Plugin.Settings.txt");

            public bool GetValueOrDefault(string key, bool defaultValue) => getValue(key, out string value) ? bool.Parse(value) : defaultValue;

            public int GetValueOrDefault(string key, int defaultValue) => getValue(key, out string value) ? int.Parse(value) : defaultValue;

            public void AddOrUpdateValue(string key, bool value) => setValue(key, value.ToString());

            public void AddOrUpdateValue(string key, int value) => setValue(key, value.ToString());

            private bool getValue(string key, out string value)
            {
                lock (fileLock)
                {
                    return readValues().TryGetValue(key, out value);
                }
            }

            private void setValue(string key, string value)
            {
                lock (fileLock)
                {
                    var values = readValues();
                    values[key] = value;
                    File.WriteAllLines(filePath, values.Select(x => x.Key + "=" + x.Value));
                }
            }

            // One "key=value" line per setting.
            private static Dictionary<string, string> readValues()
            {
                if (!File.Exists(filePath))
                    return new Dictionary<string, string>();

                return File.ReadAllLines(filePath).Where(x => x.Length > 0).Select(x => x.Split(new[] { '=' }, 2)).ToDictionary(x => x[0], x => x[1]);
            }
        }
    }
}
