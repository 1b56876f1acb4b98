/*
 * Loads a server-rendered graph page for one company into a HybridWebView. It asks the API client
 * for the graph's URL and token, then downloads the HTML with a bearer token and the app's display
 * language. On the main thread it sets the web view's source and a height chosen by graph type,
 * platform and orientation. The view is left unchanged when the URL or token is missing or the
 * download fails.
 */
using Melleno.Logic.Api.Interfaces;
using Melleno.Models;
using Melleno.Models.ApiModels;
using Melleno.Models.SharedPreferences;
using Melleno.Views;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Melleno.Logic.Helpers
{
    public class GraphLoaderHybrid
    {
        public static Task LoadGraph(DependencyContainer _dependencyContainer, HybridWebView webView, string Id, GraphType graphType)
        {
            // StartNew with an async lambda yields a task of a task; Unwrap at the end makes the
            // returned task finish only after the download and view update are done.
            return Task.Factory.StartNew(async () =>
            {
                var graphUrl = _dependencyContainer.Client.GetGraphsUrl(new GraphsRequest()
                {
                    cid = Id,
                    type = graphType
                });

                // A null result, Url or Token skips loading entirely.
                if (graphUrl != null && graphUrl.Url != null && graphUrl.Token != null)
                {
                    var httpClient = new HttpClient();
                    // No-cache asks caches not to serve a stored copy, so each call fetches the
                    // current graph HTML.
                    httpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue
                    {
                        NoCache = true
                    };
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", graphUrl.Token);
                    var lang = Logic.Api.Interfaces.DisplayLanguage.hu;
                    // Hungarian, English and German map to hu, en and de, and any other language
                    // falls back to en, so the initial hu is always overwritten.
                    switch (SharedPreferences.ProgramLanguage)
                    {
                        case ProgramLanguages.HungarianLanguage:
                            lang = Logic.Api.Interfaces.DisplayLanguage.hu;
                            break;
                        case ProgramLanguages.EnglishLanguage:
                            lang = Logic.Api.Interfaces.DisplayLanguage.en;
                            break;
                        case ProgramLanguages.GermanLanguage:
                            lang = Logic.Api.Interfaces.DisplayLanguage.de;
                            break;
                        default:
                            lang = Logic.Api.Interfaces.DisplayLanguage.en;
                            break;
                    }
                    httpClient.DefaultRequestHeaders.Add("Accept-Language", lang.ToString());
                    var httpResponse = await httpClient.GetAsync(graphUrl.Url);
                    if (httpResponse.IsSuccessStatusCode)
                    {
                        var result = await httpResponse.Content.ReadAsStringAsync();

                        var htmlSource = new HtmlWebViewSource();
                        // BaseUrl lets relative links in the downloaded HTML resolve against the
                        // graph server.
                        htmlSource.BaseUrl = graphUrl.BaseUrl;
                        var normalDiagramHeight = Constants.NormalDiagramHeight;
                        var offsetHeight = Constants.DiagramOffset;
                        htmlSource.Html = result;

                        // Every graph type defaults to the normal diagram height plus the offset;
                        // only penz and pmutatok change it.
                        var height = normalDiagramHeight + offsetHeight;
                        switch (graphType)
                        {
                            case GraphType.penz:
                                if (Device.RuntimePlatform == "Android")
                                {
                                    if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
                                    {
                                        // In Android landscape the penz graph gets twice the
                                        // normal height plus the offset; e.g. normal 400 and
                                        // offset 50 would give 850 instead of 450.
                                        height = normalDiagramHeight * 2 + offsetHeight;
                                    }
                                }
                                break;
                            case GraphType.pmutatok:
                                if (Device.RuntimePlatform == "Android")
                                {
                                    if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
                                    {
                                        // pmutatok ignores the constants and uses fixed heights:
                                        // 6500 in Android landscape, 7000 in Android portrait and
                                        // 6900 on other platforms.
                                        height = 6500;
                                    }
                                    else
                                    {
                                        height = 7000;
                                    }
                                }
                                else
                                {
                                    height = 6900;
                                }
                                break;
                        }

                        // Runs on the main thread because this code executes on a thread-pool task
                        // and the web view is a UI element.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            webView.HeightRequest = height;
                            webView.Source = htmlSource;
                        });
                    }
                }
            }).Unwrap();
        }
    }
}
