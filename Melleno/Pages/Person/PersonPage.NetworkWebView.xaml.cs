/*
 * Shows the page's HTML content in a web view created on each call. iOS gets a HybridWebView and
 * every other platform a standard WebView with zoom controls. Either way, the new view replaces
 * whatever LayoutForWebview held, fades in, and reveals the fullscreen button.
 */
using Syncfusion.XForms.TabView;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melleno.Models;
using Melleno.Views;
using Device = Xamarin.Forms.Device;

namespace Melleno.Pages.Person
{
    public partial class PersonPage : ContentPage
    {
        public void ShowKapcsHaloRedWebView()
        {

                var htmlSource = new HtmlWebViewSource();
                htmlSource.Html = KapcsHaloContent;

                // On iOS the HybridWebView also receives the raw HTML and KapcsHaloBaseUrl as its
                // own properties, besides the shared Source.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    var webview = new HybridWebView()
                    {
                        IsVisible = false,
                        Opacity = 0,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Content = KapcsHaloContent,
                        BaseUrl = KapcsHaloBaseUrl

                    };
                    webview.Navigating += KapcsHaloWebView_Navigating;
                    webview.Source = htmlSource;
                    // The layout is cleared first, so repeated calls leave exactly one web view in
                    // it.
                    LayoutForWebview.Children.Clear();
                    LayoutForWebview.Children.Add(webview);
                    // The view starts hidden at opacity 0, which lets FadeTo animate it in over
                    // 250 ms. The fade is not awaited, so the button appears before it ends.
                    webview.IsVisible = true;
                    webview.FadeTo(1, 250);
                    FullscreenButton.IsVisible = true;
                }
                else
                {
                    var webview = new WebView()
                    {
                        IsVisible = false,
                        Opacity = 0,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };
                    // Turns on the Android platform's built-in zoom controls for this view.
                    Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WebView.EnableZoomControls(webview.On<Xamarin.Forms.PlatformConfiguration.Android>(), true);
                    webview.Navigating += KapcsHaloWebView_Navigating;
                    webview.Source = htmlSource;
                    LayoutForWebview.Children.Clear();
                    LayoutForWebview.Children.Add(webview);
                    webview.IsVisible = true;
                    webview.FadeTo(1, 250);
                    FullscreenButton.IsVisible = true;

                }

        }
    }
}
