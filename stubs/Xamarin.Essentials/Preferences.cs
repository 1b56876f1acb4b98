// Stand-in for Xamarin.Essentials.Preferences: the app's key-value settings, kept in
// preferences.json in the data folder (see FileSystem); a shared name keeps its own file there.
using System.IO;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object _lock = new object();

        public static string Get(string key, string defaultValue) => Read(key, defaultValue);

        public static string Get(string key, string defaultValue, string sharedName) => Read(key, defaultValue, sharedName);

        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);

        public static int Get(string key, int defaultValue) => Read(key, defaultValue);

        public static void Set(string key, string value) => Write(key, value);

        public static void Set(string key, string value, string sharedName) => Write(key, value, sharedName);

        public static void Set(string key, bool value) => Write(key, value);

        public static void Set(string key, int value) => Write(key, value);

        public static void Set(string key, System.DateTime value) => Write(key, value);

        public static void Remove(string key)
        {
            lock (_lock)
            {
                var preferences = Load(null);
                preferences.Remove(key);
                File.WriteAllText(FilePath(null), preferences.ToString());
            }
        }

        static string FilePath(string sharedName) => Path.Combine(FileSystem.DataDirectory, (sharedName ?? "preferences") + ".json");

        static JObject Load(string sharedName)
        {
            return File.Exists(FilePath(sharedName)) ? JObject.Parse(File.ReadAllText(FilePath(sharedName))) : new JObject();
        }

        static T Read<T>(string key, T defaultValue, string sharedName = null)
        {
            lock (_lock)
            {
                var value = Load(sharedName)[key];
                return value == null ? defaultValue : value.ToObject<T>();
            }
        }

        static void Write<T>(string key, T value, string sharedName = null)
        {
            lock (_lock)
            {
                var preferences = Load(sharedName);
                // A null value is kept as a JSON null under its key, whereas Xamarin.Essentials
                // removes the key when it is set to null.
                preferences[key] = value == null ? null : JToken.FromObject(value);
                File.WriteAllText(FilePath(sharedName), preferences.ToString());
            }
        }
    }
}
