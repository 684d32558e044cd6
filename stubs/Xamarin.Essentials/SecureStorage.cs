// Stands in for Xamarin.Essentials.SecureStorage: the values are kept in a file in the phone's storage folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        private static readonly object fileLock = new object();

        /// <summary>
        /// Values sit in a plain file and are only base64-encoded, where Xamarin.Essentials keeps
        /// them encrypted by the platform's key store.
        /// </summary>
        private static string filePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Xamarin.Essentials.SecureStorage.txt");

        public static Task<string> GetAsync(string key)
        {
            lock (fileLock)
            {
                readValues().TryGetValue(key, out string value);
                return Task.FromResult(value);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            lock (fileLock)
            {
                var values = readValues();
                values[key] = value;
                writeValues(values);
            }
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            lock (fileLock)
            {
                var values = readValues();
                bool removed = values.Remove(key);
                writeValues(values);
                return removed;
            }
        }

        // One line per key: the key, a tab and the value in base64, so any text fits on a line.
        private static Dictionary<string, string> readValues()
        {
            var values = new Dictionary<string, string>();
            if (File.Exists(filePath))
            {
                foreach (var line in File.ReadAllLines(filePath).Where(x => x.Length > 0))
                {
                    var parts = line.Split('\t');
                    values[parts[0]] = Encoding.UTF8.GetString(Convert.FromBase64String(parts[1]));
                }
            }
            return values;
        }

        private static void writeValues(Dictionary<string, string> values)
        {
            File.WriteAllLines(filePath, values.Select(x => x.Key + "\t" + Convert.ToBase64String(Encoding.UTF8.GetBytes(x.Value))));
        }
    }
}
