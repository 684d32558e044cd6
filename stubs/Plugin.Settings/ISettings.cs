// Stands in for Plugin.Settings.Abstractions.ISettings: the bool and int settings the app reads and writes.
namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        bool GetValueOrDefault(string key, bool defaultValue);

        int GetValueOrDefault(string key, int defaultValue);

        void AddOrUpdateValue(string key, bool value);

        void AddOrUpdateValue(string key, int value);
    }
}
