using System.IO;
using Xamarin.Essentials;

namespace Melleno.Logic.Helpers
{
    /// <summary>
    /// Company data (e.g. a contact network page) kept on the device under a file name.
    /// </summary>
    public class LocalStorage
    {
        /// <summary>
        /// Returns the stored text, or null when there is none. The cache folder is read, or the
        /// app data folder with fromAppData.
        /// </summary>
        public string LoadCompanyData(string fileName, bool fromAppData = false)
        {
            var folder = fromAppData ? FileSystem.AppDataDirectory : FileSystem.CacheDirectory;
            var path = Path.Combine(folder, fileName);
            if (!File.Exists(path))
            {
                return null;
            }
            return File.ReadAllText(path);
        }
    }
}
