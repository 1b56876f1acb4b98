using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Melleno.Logic.Helpers
{
    /// <summary>
    /// Reads and writes the app's own text files (the histories) in the app data folder.
    /// </summary>
    public static class StorageHelper
    {
        /// <summary>
        /// Returns the file's text, or null when the file does not exist yet.
        /// </summary>
        public static async Task<string> ReadAllTextAsync(string fileName)
        {
            var path = Path.Combine(FileSystem.AppDataDirectory, fileName);
            if (!File.Exists(path))
            {
                return null;
            }
            using (var reader = new StreamReader(path))
            {
                return await reader.ReadToEndAsync();
            }
        }

        /// <summary>
        /// Creates or overwrites the file with the given text.
        /// </summary>
        public static async Task WriteTextAllAsync(string fileName, string text)
        {
            var path = Path.Combine(FileSystem.AppDataDirectory, fileName);
            using (var writer = new StreamWriter(path, false))
            {
                await writer.WriteAsync(text);
            }
        }
    }
}
