using System;
using System.Threading.Tasks;
using Melleno.Logic.Helpers;
using Melleno.Models.ViewModels;
using Melleno.Pages.Person;
using Melleno.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific.AppCompat;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using static Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WebView;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class KapcsHaloFullScreen : ContentPage
    {
        /// <summary>
        /// Supplies the logger used for navigation and error messages and the API client used for
        /// the company and person lookups.
        /// </summary>
        DependencyContainer _dependencyContainer;
        /// <summary>
        /// Raw HTML for the web view, shown only in OnAppearing.
        /// </summary>
        string Content;
        string BaseUrl;
        /// <summary>
        /// Set on the first OnAppearing so the web view is built once, even though OnAppearing runs
        /// again each time the page becomes visible.
        /// </summary>
        bool pageLoaded;

        /// <summary>
        /// The arguments are only stored here; nothing is shown until OnAppearing builds the web
        /// view from them.
        /// </summary>
        public KapcsHaloFullScreen(DependencyContainer dependencyContainer, string content, string baseUrl)
        {
            this._dependencyContainer = dependencyContainer;
            this.Content = content;
            this.BaseUrl = baseUrl;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // OnAppearing fires again when a page pushed on top is popped, and without this guard
            // a second web view would be created and the Navigating handler attached again.
            if (pageLoaded) return;
            pageLoaded = true;

            // The HTML and base URL are passed as a string source, so relative links in the markup
            // resolve against BaseUrl.
            var source = new HtmlWebViewSource()
            {
                BaseUrl = BaseUrl,
                Html = this.Content
            };

            try
            {
                // iOS uses HybridWebView with the same source and handler; every other platform
                // takes the plain WebView branch.
                if(Device.RuntimePlatform == "iOS")
                {
                    var webView = new HybridWebView
                    {
                        IsVisible = false,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Opacity = 0,
                        Content = Content,
                        BaseUrl = BaseUrl
                    };
                    webView.Navigating += KapcsHaloWebView_Navigating;
                    webView.Source = source;
                    // The swap happens only while the loading indicator is still visible; once it
                    // is hidden, a new view would be built but never added.
                    if (ActivityIndicator.IsVisible)
                    {
                        // Clearing first removes whatever placeholder the layout holds, so only
                        // the new view remains.
                        LayoutForWebview.Children.Clear();
                        LayoutForWebview.Children.Add(webView);
                        ActivityIndicator.IsVisible = false;
                        LayoutGridForWebView.IsVisible = true;
                        webView.IsVisible = true;
                        // The view starts at opacity 0, so this fades it in over 250 ms; the
                        // returned task is not awaited.
                        webView.FadeTo(1, 250);
                    }
                }
                else
                {
                    var webView = new WebView
                    {
                        IsVisible = false,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Opacity = 0
                    };

                    // Android-only option that turns on the built-in zoom buttons for the plain
                    // WebView.
                    webView.On<Android>().EnableZoomControls(true);

                    webView.Navigating += KapcsHaloWebView_Navigating;
                    webView.Source = source;
                    if (ActivityIndicator.IsVisible)
                    {
                        LayoutForWebview.Children.Clear();
                        LayoutForWebview.Children.Add(webView);
                        ActivityIndicator.IsVisible = false;
                        LayoutGridForWebView.IsVisible = true;
                        webView.IsVisible = true;
                        webView.FadeTo(1, 250);
                    }
                }
            }
            catch(Exception exception)
            {
                // Only the page Id and the stack trace are logged, not the exception message.
                _dependencyContainer.LoggerClass.LogError("Id: " + this.Id.ToString() +
                                                     Environment.NewLine + exception.StackTrace);
            }
        }

        private void KapcsHaloWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Every URL the web view tries to open is logged, including ordinary page loads.
            _dependencyContainer.LoggerClass.LogInfo(e.Url);
            // `as` gives null if the sender is not a WebView.
            WebView WebViewObject = sender as WebView;

            // A URL containing "jumprd" is tested first, so a URL containing both markers takes
            // this branch.
            if (e.Url.Contains("jumprd"))
            {
                WebViewObject.IsVisible = false;
                // Everything after the first seven characters of the URL is used as the node id.
                var nodeId = e.Url.Substring(7);
                LoadKapcsHalo(nodeId);
            }
            else if (e.Url.Contains("jumpds"))
            {
                WebViewObject.IsVisible = false;
                var companyId = e.Url.Substring(7);
                // The lookup runs on a background task; any UI change is marshalled back through
                // BeginInvokeOnMainThread.
                Task.Factory.StartNew(async () =>
                {
                    // Only one match is requested, and the request flag megszuntcegekis is set to
                    // true.
                    var quickSearchResult = await _dependencyContainer.Client.QuickSearch(new Models.ApiModels.QuickSearchRequest
                    {
                        cegnev = companyId,
                        maxcount = 1,
                        megszuntcegekis = true
                    });

                    var resultList = quickSearchResult.Response?.exact;
                    // A successful call whose response fails ValidResponseChecker.Check ends the
                    // task here, and no page is opened.
                    if (quickSearchResult.WasSuccessful && !ValidResponseChecker.Check(quickSearchResult.Response.valid,
                        quickSearchResult.Response.text, ActivityIndicator))
                        return;

                    if(quickSearchResult.WasSuccessful && resultList != null && resultList.list != null &&
                    resultList.list.Count > 0)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // This page is popped before the company page is pushed, so going back
                            // from the company skips the full-screen view.
                            Navigation.PopAsync();
                            // The display name is RovidNev when it is neither null nor empty,
                            // otherwise HosszuNev; this call passes false as the last argument,
                            // while LoadKapcsHalo passes true.
                            Navigation.PushAsync(new CompanyPage(_dependencyContainer,
                                resultList.list[0].RovidNev != null && resultList.list[0].RovidNev != "" ? resultList.list[0].RovidNev : resultList.list[0].HosszuNev,
                                resultList.list[0].Szekhely, resultList.list[0].AllapotKod, companyId, false));
                        });
                    }
                });
            }
        }

        private void LoadKapcsHalo(string nodeId)
        {
            // A node id that is not a whole number is ignored and nothing opens.
            if(Int64.TryParse(nodeId,out long id))
            {
                // The id decides which search runs: 80000001 goes to the company quick search,
                // while 80000000 or 12345 goes to the person list.
                if(id > 80000000)
                {
                    Task.Factory.StartNew(async () =>
                    {
                        var quickSearchResult = await _dependencyContainer.Client.QuickSearch(new Models.ApiModels.QuickSearchRequest
                        {
                            cegnev = nodeId,
                            maxcount = 1,
                            megszuntcegekis = true
                        });

                        var resultList = quickSearchResult.Response?.exact;
                        if (quickSearchResult.WasSuccessful && !ValidResponseChecker.Check(quickSearchResult.Response.valid,
                            quickSearchResult.Response.text, ActivityIndicator))
                            return;

                        if (quickSearchResult.WasSuccessful && resultList != null && resultList.list != null &&
                        resultList.list.Count > 0)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Navigation.PopAsync();
                                Navigation.PushAsync(new CompanyPage(_dependencyContainer,
                                    resultList.list[0].RovidNev != null && resultList.list[0].RovidNev != "" ? resultList.list[0].RovidNev : resultList.list[0].HosszuNev,
                                    resultList.list[0].Szekhely, resultList.list[0].AllapotKod, nodeId, true));
                            });
                        }
                    });
                }
                else
                {
                    Task.Factory.StartNew(async () =>
                    {
                        // The person search sends the numeric id as the name and asks for at most
                        // one result, starting at index 0.
                        var response = await _dependencyContainer.Client.PersonList(new Models.ApiModels.PersonListRequest
                        {
                            startindex = 0,
                            maxcount = 1,
                            name = nodeId
                        });
                        // The person result is null-checked before its validity flag is read.
                        if(response.WasSuccessful && response.Response != null && response.Response.list != null)
                        {
                            if (!ValidResponseChecker.Check(response.Response.valid,
                                response.Response.text, ActivityIndicator))
                                return;
                            // An empty list opens nothing, and the hidden web view stays hidden.
                            if(response.Response.list.Count > 0)
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Navigation.PopAsync();
                                    // The first person is wrapped together with the response's
                                    // turnover_year before being handed to PersonPage.
                                    Navigation.PushAsync(new PersonPage(_dependencyContainer,
                                            new PersonListModel(response.Response.list[0],
                                            response.Response.turnover_year)));
                                });
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// The close button pops this page without waiting for the navigation to finish.
        /// </summary>
        void Close_Clicked(object sender, EventArgs e)
        {
            this.Navigation.PopAsync();
        }
    }
}
