// Stand-in for the Xam.Plugins.Settings package (Plugin.Settings), which the registry does not
// serve: only the members that src/ calls. Values are kept per key for the life of the process.
using System.Collections.Generic;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue);
        bool AddOrUpdateValue<T>(string key, T value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new ProcessSettings();

        class ProcessSettings : ISettings
        {
            readonly Dictionary<string, object> values = new Dictionary<string, object>();

            public T GetValueOrDefault<T>(string key, T defaultValue)
            {
                lock (values)
                    return values.TryGetValue(key, out object value) ? (T)value : defaultValue;
            }

            public bool AddOrUpdateValue<T>(string key, T value)
            {
                lock (values)
                    values[key] = value;
                return true;
            }
        }
    }
}
