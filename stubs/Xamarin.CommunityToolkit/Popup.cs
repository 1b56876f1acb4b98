// Stands in for Xamarin.CommunityToolkit.UI.Views.Popup and
// Xamarin.CommunityToolkit.Extensions.NavigationExtensions.ShowPopupAsync (Xamarin.CommunityToolkit):
// the popup is shown as a modal page holding it, until Dismiss gives its result.
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public class Popup : ContentView
    {
        readonly TaskCompletionSource<object> result = new TaskCompletionSource<object>();

        public Size Size { get; set; }

        public Task<object> Result => result.Task;

        public void Dismiss(object result)
        {
            this.result.TrySetResult(result);
        }
    }
}

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class NavigationExtensions
    {
        public static async Task<object> ShowPopupAsync(this INavigation navigation, Popup popup)
        {
            await navigation.PushModalAsync(new ContentPage { Content = popup });
            object result = await popup.Result;
            await navigation.PopModalAsync();
            return result;
        }
    }
}
