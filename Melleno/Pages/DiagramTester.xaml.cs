/*
 * Each time the page appears, it asks the container's client for a graph URL and bearer token,
 * downloads the chart HTML on a background task and shows it in the web view on the main thread.
 * Failures become an alert. The hardware back button and both handlers pop this page.
 */
using Melleno.Logic.Helpers;
using Melleno.Models;
using Melleno.Models.ApiModels;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiagramTester : ContentPage
    {
        /// <summary>
        /// Set once in the constructor; its Client supplies the graph URL and token.
        /// </summary>
        DependencyContainer _dependencyContainer;

        public DiagramTester(DependencyContainer dependencyContainer)
        {
            this._dependencyContainer = dependencyContainer;
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            // StartNew with an async lambda returns a Task<Task> that nobody awaits, so exceptions
            // from the request or download are caught inside the lambda and shown to the user.
            var task = Task.Factory.StartNew(async () =>
            {
              try
              {
                var urlResponse = _dependencyContainer.Client.GetGraphsUrl(new GraphsRequest { cid = "0000000000", type = GraphType.tokegraph });

                // If the response, URL or token is null, nothing loads, no alert appears and the
                // web view keeps its earlier source.
                if (urlResponse != null && urlResponse.Url != null && urlResponse.Token != null)
                {
                    // The no-cache header makes each appearance fetch fresh HTML.
                    var httpClient = new HttpClient() { DefaultRequestHeaders = { CacheControl = new CacheControlHeaderValue() { NoCache = true }, Authorization = new AuthenticationHeaderValue("Bearer", urlResponse.Token) } };
                    var response = await httpClient.GetAsync(urlResponse.Url);
                    // A non-success status is skipped without an alert.
                    if (response.IsSuccessStatusCode)
                    {
                        var chartHtml = await response.Content.ReadAsStringAsync();

                        HtmlWebViewSource source = new HtmlWebViewSource();
                        // BaseUrl lets relative links in the downloaded HTML resolve.
                        source.BaseUrl = urlResponse.BaseUrl;
                        source.Html = chartHtml;

                        // The lambda runs off the UI thread, so the web view is updated through
                        // the main thread.
                        Device.BeginInvokeOnMainThread(() => { webView.Source = source; });
                    }
                }
              }
              catch (Exception ex)
              {
                  Device.BeginInvokeOnMainThread(async () => { await DisplayAlert("Error", ex.Message, "OK"); });
              }
            });
        }

        protected override bool OnBackButtonPressed()
        {
            BackButtonClicked(this, EventArgs.Empty);
            // Returning true cancels the default back handling, so only BackButtonClicked pops the
            // page.
            return true;
        }

        private async void CloseWindow(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private async void BackButtonClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
