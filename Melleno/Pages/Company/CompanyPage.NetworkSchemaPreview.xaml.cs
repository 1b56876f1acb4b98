// Left out of the build: these two members of CompanyPage belong to another program (they use
// WebVieWHelper, ApiUrls, NetworkCallWrapper, a schema response and web-view fields that no part of
// this app has) and nothing calls them. Moved here from CompanyPage.FunctionButtons.xaml.cs unchanged.
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Melleno.Pages.Company
{
    public partial class CompanyPage
    {
        /// <summary>
        /// Builds the preview HTML from the schema settings and the chosen options, passes it to
        /// GetInfo and App.PreviewHtml, then points the page's web view at preview.html in the app
        /// cache directory.
        /// </summary>
        public async Task OpenMonogramFolderHyperLink(Kapcsolati_halo_SettingsViewModel model, bool reload)
        {
            try
            {
                // The web-view grid is hidden and the spinner shown on the UI thread before the
                // HTML is built.
                Device.BeginInvokeOnMainThread(delegate
                {
                    this.LayoutGridForWebView.IsVisible = false;
                    this.ActivityIndicator.IsVisible = true;
                });
                // GetWebviewData returns bytes, and decoding them as UTF-8 gives the HTML string
                // used in the following steps.
                string msg = Encoding.UTF8.GetString(WebVieWHelper.GetWebviewData(this.ApiResponseKapcsHaloSchemaResponse.Settings, model));
                
                await Task.Delay(100);
                GetInfo(msg);
                await Task.Delay(500);

                App.PreviewHtml = msg;

                Device.BeginInvokeOnMainThread(delegate
                {
                    // The web view is given a file path in the cache directory rather than the
                    // HTML string, together with the cookies held by WebVieWHelper.
                    this.htmlSource.Hyperlink = Xamarin.Essentials.FileSystem.CacheDirectory + "/preview.html";
                    this.htmlSource.Cookies = WebVieWHelper.CookieChache;
                    // Clearing the layout before adding the view keeps exactly one web view in
                    // LayoutForWebview.
                    this.LayoutForWebview.Children.Clear();
                    this.LayoutForWebview.Children.Add(this.KapcsHaloWebView);
                    this.ActivityIndicator.IsVisible = false;
                });
            }
            catch (Exception ex)
            {
                // An exception from any step ends here in an alert titled HTML HIBA that shows its
                // message; the alert is not awaited.
                base.DisplayAlert("HTML HIBA", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Sends the same web-view bytes as a POST body to KapcsHaloWebViewUrl and shows the HTML
        /// the server returns in expandKapcsHaloWebView, filling the page.
        /// </summary>
        public async Task ExpandImageView(Kapcsolati_halo_SettingsViewModel model, bool reload)
        {
            Device.BeginInvokeOnMainThread(delegate
            {
                this.ActivityIndicator.IsVisible = true;
                this.ExpandAllLabel.Text = AppResources.ClosingButtonText;
                // The first gesture recognizer of ExpandAllLayout is replaced, so the next tap
                // runs closeExpandAllGestureRecognizer; ExpandAllLayout must already have at least
                // one recognizer, or the index throws.
                this.ExpandAllLayout.GestureRecognizers[0] = this.closeExpandAllGestureRecognizer;
                this.FullscreenButton.IsVisible = false;
            });
            using (HttpClient _client = new HttpClient())
            {
                byte[] webviewdata = WebVieWHelper.GetWebviewData(this.ApiResponseKapcsHaloSchemaResponse.Settings, model);

                await Task.Delay(100);
                GetInfo(Encoding.UTF8.GetString(webviewdata));
                await Task.Delay(500);

                // The Authorization header uses ApiUrls.AuthorizationHeaderValue as its scheme and
                // the current user's access token as its parameter.
                var getRequest = new HttpRequestMessage()
                {
                    Headers =
                {
                    Authorization = new AuthenticationHeaderValue(ApiUrls.AuthorizationHeaderValue, App.CurrentUser.AccessToken),
                },
                    RequestUri = new Uri(ApiUrls.KapcsHaloWebViewUrl),
                    Method = HttpMethod.Post,
                    Content = new ByteArrayContent(webviewdata),
                };

                HttpResponseMessage resp = await NetworkCallWrapper.SendAsync(getRequest);

                // Only a success status changes the view; any other status leaves the screen as
                // the first UI block set it.
                if (resp.IsSuccessStatusCode)
                {
                    string expandedhtml = await resp.Content.ReadAsStringAsync();
                    Device.BeginInvokeOnMainThread(delegate
                    {
                        // Bounds of 0,0,1,1 together with the SizeProportional flag below make
                        // LayoutForWebview fill its AbsoluteLayout parent; the grid gets the same
                        // bounds.
                        AbsoluteLayout.SetLayoutBounds(this.LayoutForWebview, new Rectangle(0.0, 0.0, 1.0, 1.0));
                        this.expandHtmlSource.Html = expandedhtml;
                        // The panel behind the web view takes the CompletelyTransparent colour
                        // from the application resources.
                        this.displayPanel.BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["CompletelyTransparent"];
                        this.LayoutForWebview.Children.Clear();
                        this.LayoutForWebview.Children.Add(this.expandKapcsHaloWebView);
                        AbsoluteLayout.SetLayoutFlags(this.LayoutForWebview, AbsoluteLayoutFlags.SizeProportional);
                        AbsoluteLayout.SetLayoutBounds(this.LayoutGridForWebView, new Rectangle(0.0, 0.0, 1.0, 1.0));
                        this.LayoutGridForWebView.IsVisible = true;
                        this.ActivityIndicator.IsVisible = false;
                    });
                }
            }
        }
    }
}
