// Stand-in for Xamarin.Essentials.FileSystem: the app's folders on this machine. The data folder
// (AppDataDirectory) is $MELLENO_DATA_DIR, else ~/.melleno; the cache folder is "cache" inside it.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory => DataDirectory;

        public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(DataDirectory, "cache")).FullName;

        internal static string DataDirectory
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("MELLENO_DATA_DIR");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".melleno");
                }
                return Directory.CreateDirectory(path).FullName;
            }
        }
    }
}
