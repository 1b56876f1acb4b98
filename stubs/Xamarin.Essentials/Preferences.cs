// Stand-in for Xamarin.Essentials.Preferences: the app's key-value settings, kept in
// preferences.json in the data folder (see FileSystem).
using System.IO;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object _lock = new object();

        public static string Get(string key, string defaultValue) => Read(key, defaultValue);

        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);

        public static int Get(string key, int defaultValue) => Read(key, defaultValue);

        /// <summary>
        /// A null string is kept here as a JSON null; the library removes the key instead.
        /// </summary>
        public static void Set(string key, string value) => Write(key, value);

        public static void Set(string key, bool value) => Write(key, value);

        public static void Set(string key, int value) => Write(key, value);

        public static void Set(string key, System.DateTime value) => Write(key, value);

        static string FilePath => Path.Combine(FileSystem.DataDirectory, "preferences.json");

        static JObject Load()
        {
            return File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
        }

        static T Read<T>(string key, T defaultValue)
        {
            lock (_lock)
            {
                var value = Load()[key];
                return value == null ? defaultValue : value.ToObject<T>();
            }
        }

        static void Write<T>(string key, T value)
        {
            lock (_lock)
            {
                var preferences = Load();
                preferences[key] = value == null ? null : JToken.FromObject(value);
                File.WriteAllText(FilePath, preferences.ToString());
            }
        }
    }
}
