// Stand-in for Xamarin.Essentials.SecureStorage. On a phone its values are encrypted with a key
// that the device's keystore holds; no keystore is here, so they are kept apart from the app's
// preferences, under their own shared name (securestorage.json in the data folder).
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        const string SharedName = "securestorage";

        public static Task<string> GetAsync(string key)
        {
            return Task.FromResult(Preferences.Get(key, null, SharedName));
        }

        public static Task SetAsync(string key, string value)
        {
            Preferences.Set(key, value, SharedName);
            return Task.CompletedTask;
        }
    }
}
