// Stand-in for Xamarin.Essentials.Clipboard: keeps the text last copied.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Clipboard
    {
        /// <summary>
        /// Kept in this process only, not on the system clipboard.
        /// </summary>
        static string _text;

        public static Task SetTextAsync(string text)
        {
            _text = text;
            return Task.CompletedTask;
        }

        public static Task<string> GetTextAsync()
        {
            return Task.FromResult(_text);
        }
    }
}
