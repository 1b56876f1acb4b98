/*
 * Loads and shows the company's contact network (kapcsolati háló) inside CompanyPage. On a fresh
 * load, GetKapcsHaloFromUrl turns the settings model into an API request to get a URL and bearer
 * token, downloads the content, and stores it in KapcsHaloContent and KapcsHaloBaseUrl. On reload
 * it skips the network and reuses those fields, so a fresh load must have run first. The content
 * is then checked by substring: first for a JSON access denial, then for one of two popup answers,
 * and otherwise it is rendered in a web view on the UI thread. Popup answers are read by polling
 * ShowAlert.Answer, and either answer calls GetKapcsHalo again.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

using Melleno.Logic.Api.Interfaces;
using Melleno.Logic.Helpers;
using ApiModels = Melleno.Models.ApiModels;
using Melleno.Models.SharedPreferences;
using Melleno.Models.ViewModels;
using Melleno.Resx;
using Melleno.Views;

using Newtonsoft.Json;

using Syncfusion.SfDataGrid.XForms;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

using Xamarin.Essentials;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Net;
using Microsoft.AppCenter.Crashes;

namespace Melleno.Pages.Company
{
    public partial class CompanyPage : ContentPage
    {
        #region ### KAPCSOLATI HÁLÓ ###

        /// <summary>
        /// The two int parameters are passed to the API unchanged as dismissover and
        /// omitaddressconnectionsover. A non-empty fileNameParam makes a fresh load download
        /// KapcsHaloBaseUrl plus that name instead of the URL the API returned.
        /// </summary>
        private async Task GetKapcsHaloFromUrl(Kapcsolati_halo_SettingsViewModel model, bool reload, int dismissoverParam, int omitaddressconnectionsoverParam, string fileNameParam)
        {
            // Starts as valid so any flag combination that no branch below matches keeps it:
            // Invalid false with Obsolete true, or either flag null if they are nullable.
            var validityParam = ApiModels.Validity.valid;

            // Worked cases: both flags true gives invalid; only InvalidRelationships true gives
            // deprecated; both false gives valid.
            if (model.InvalidRelationships == true && model.ObsoleteRelationships == true)
            {
                validityParam = ApiModels.Validity.invalid;
            }
            else if (model.InvalidRelationships == true && model.ObsoleteRelationships == false)
            {
                validityParam = ApiModels.Validity.deprecated;
            }
            else if (model.InvalidRelationships == false && model.ObsoleteRelationships == false)
            {
                validityParam = ApiModels.Validity.valid;
            }

            // On reload this placeholder is never read, because every later use of urlResponse is
            // guarded by reload == false.
            var urlResponse = new ApiModels.UrlResponse();

            // Only a fresh load asks the API for a URL and token; on reload, urlResponse stays an empty
            // response and is never read.
            if (reload == false)
            {
                // The call is synchronous and returns the UrlResponse directly. imagemap and links
                // are always requested as true; every other field comes from the model, the page
                // Id or the parameters.
                urlResponse = _dependencyContainer.Client.GetContactNetworkUrl(new ApiModels.ContactNetworkRequest()
                {
                    cid = Id,
                    year = model.YearBack,
                    predsucc = model.PredecessorSuccessor,
                    manager = model.EligibleForRegistration,
                    owner = model.Owner,
                    validity = validityParam,
                    onlyoperating = model.HideCompaniesRemoved,
                    clientinfo = model.AdditionalInformation,
                    addressconnections = model.AddressRelationshipNetwork,
                    vt = model.VTShownSeparately,
                    incompleteaddresses = model.AlsoKnownAsHouseNumber,
                    imagemap = true,
                    links = true,
                    date = model.PeriodDate,
                    dismissover = dismissoverParam,
                    omitaddressconnectionsover = omitaddressconnectionsoverParam,
                });
            }

            // Without a URL or a token there is nothing to download, so a fresh load ends here
            // silently and the UI is left as it is. A reload passes straight to the else branch.
            if (reload == false && (urlResponse == null || urlResponse.Url == null || urlResponse.Token == null))
            {
                #region UPCOMING REQUEST
                return;
                #endregion
            }
            else
            {
                #region GETTING KAPCSOLATI HÁLÓ

                // Stays null on reload; the status check below is skipped in that case.
                HttpResponseMessage dataFromUrl = null;

                if (reload == false)
                {
                    // Kept in a page field so that a reload, a later file-name request and the
                    // HtmlWebViewSource BaseUrl all use the base URL from the last fresh load.
                    KapcsHaloBaseUrl = urlResponse.BaseUrl;

                    var Client = new HttpClient();

                    // NoCache asks any cache on the way to revalidate, so each fresh load gets
                    // current network data.
                    Client.DefaultRequestHeaders.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue
                    {
                        NoCache = true
                    };

                    // The token from the URL response authorizes this download; the API client's
                    // own credentials are not used here.
                    Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", urlResponse.Token);

                    var displayLanguage = DisplayLanguage.hu;
                    // Maps the app language to the header value. Hungarian gives hu and German
                    // gives de; English and any unlisted language give en, so the initial hu only
                    // survives for Hungarian.
                    switch (SharedPreferences.ProgramLanguage)
                    {
                        case ProgramLanguages.HungarianLanguage:
                            displayLanguage = DisplayLanguage.hu;
                            break;
                        case ProgramLanguages.EnglishLanguage:
                            displayLanguage = DisplayLanguage.en;
                            break;
                        case ProgramLanguages.GermanLanguage:
                            displayLanguage = DisplayLanguage.de;
                            break;
                        default:
                            displayLanguage = DisplayLanguage.en;
                            break;
                    }

                    // The enum name is the header value, e.g. GermanLanguage sends
                    // "Accept-Language: de".
                    Client.DefaultRequestHeaders.Add("Accept-Language", displayLanguage.ToString());

                    // Only an exact empty string picks the API URL. Any other value is appended to
                    // the base URL, e.g. base ".../" plus "x.html"; a null name concatenates as
                    // empty and requests the bare base URL.
                    switch (fileNameParam == "")
                    {
                        case true:
                            dataFromUrl = await Client.GetAsync(urlResponse.Url);
                            break;

                        default:
                            dataFromUrl = await Client.GetAsync(KapcsHaloBaseUrl + fileNameParam);
                            break;
                    }
                }

                // Rechecks the function menu after the await. If the contact network button is no
                // longer active, the result is dropped instead of being drawn over another
                // section. If no button has this Id, the flag stays true.
                var isKapcsHaloActive = true;

                foreach (var child in FunctionMenuButtonsLayout.Children)
                {
                    var buttonViewModel = child.BindingContext as FunctionMenuButtonViewModel;

                    if (buttonViewModel.Id == FunctionButtonIdEnum.Kapcsolati_halo && buttonViewModel.Status != FunctionMenuButtonStatusEnum.active)
                    {
                        isKapcsHaloActive = false;
                    }
                }

                if (isKapcsHaloActive == false)
                {
                    #region UPCOMING REQUEST
                    return;
                    #endregion
                }

                // A failed HTTP status ends a fresh load without an alert, leaving the activity
                // indicator as it was.
                if (reload == false && dataFromUrl.IsSuccessStatusCode == false)
                {
                    #region UPCOMING REQUEST
                    return;
                    #endregion
                }

                // Only a fresh load overwrites the cached content, which is why a reload can
                // re-render without a request.
                if (reload == false)
                    KapcsHaloContent = await dataFromUrl.Content.ReadAsStringAsync();
                #endregion

                // This is a cheap text probe before deserializing. Only content containing both
                // "valid" and "text" is treated as an access answer. If parsing fails or access is
                // granted, the content goes on to the checks below and can be shown as a page.
                if (KapcsHaloContent.Contains("valid") && KapcsHaloContent.Contains("text"))
                {
                    try
                    {
                        // If the text is not valid JSON for this model, the exception is swallowed
                        // by the outer catch and the content is treated like any other page below.
                        var json = JsonConvert.DeserializeObject<ApiModels.OnlyValidJson>(KapcsHaloContent);

                        // Only an explicit valid == false stops the load. A granted answer falls
                        // through to the popup checks and then to rendering.
                        if (json.valid == false)
                        {
                            #region DISPLAY ALERT
                            // Alerts and layout changes must run on the UI thread, while this
                            // method may continue on a background thread after its awaits.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                try
                                {
                                    // A server message wins; an empty or missing one falls back to
                                    // the localized "cannot view" text.
                                    if (json.text != null && json.text != "")
                                    {
                                        ShowAlert.DisplayAlert("", json.text, "OK");
                                    }
                                    else
                                    {
                                        ShowAlert.DisplayAlert("", AppResources.YouCannotViewThisPage, "OK");
                                    }

                                    // The web view area is only cleared while the loading
                                    // indicator is still showing, so content that is already
                                    // displayed is not removed.
                                    if (ActivityIndicator.IsVisible)
                                    {
                                        LayoutForWebview.Children.Clear();

                                        ActivityIndicator.IsVisible = false;
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    // Logs the page Id and stack trace under the method name
                                    // GetKapcsHalo; the path and number are fixed literals passed
                                    // to the logger.
                                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + Ex.StackTrace, "GetKapcsHalo", "C:\\DEV\\Xamarin\\Melleno\\Melleno\\Melleno\\Pages\\Company\\CompanyPage.xaml.cs", 1254);
                                }
                            });
                            #endregion

                            #region UPCOMING REQUEST
                            // Returns as soon as the alert is queued; the alert itself runs later
                            // on the UI thread.
                            return;
                            #endregion
                        }
                    }
                    catch (Exception Ex)
                    {

                    }
                }
                // This starts a new chain, not an else of the access check, so any content that
                // passed that check is tested here. If a popup branch matches but ShowPopup is
                // false or parsing fails, the final else is not reached and nothing is rendered.
                if (KapcsHaloContent.Contains("TooManyConnections") && KapcsHaloContent.Contains("ShowPopup") && KapcsHaloContent.Contains("PopupText"))
                {
                    try
                    {
                        var json = JsonConvert.DeserializeObject<ApiModels.ContactNetworkShowPopup>(KapcsHaloContent);

                        if (json.ShowPopup == true)
                        {
                            #region DISPLAY ALERT
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                try
                                {
                                    // All three popup texts must be non-empty. Otherwise no
                                    // question is shown, and since the method has already
                                    // returned, no network is rendered either.
                                    if (json.PopupText != null && json.PopupText != "" && json.PopupOK != null && json.PopupOK != "" && json.PopupCancel != null && json.PopupCancel != "")
                                    {
                                        ShowAlert.DisplayQuestion("", json.PopupText, json.PopupCancel, json.PopupOK);

                                        // Polls ShowAlert.Answer every 250 ms on a thread-pool
                                        // task until the question is answered. The shared Answer
                                        // value is the only link between the dialog and this loop.
                                        await Task.Factory.StartNew(async delegate
                                        {
                                            while (true)
                                            {
                                                await Task.Delay(250);

                                                if (ShowAlert.Answer != null)
                                                {
                                                    if ((bool)ShowAlert.Answer) //Ha igen
                                                    {
                                                        // Yes loads again through GetKapcsHalo with both
                                                        // threshold arguments set to 0 and no file name.
                                                        GetKapcsHalo(model, false, 0, 0, "");
                                                        break;
                                                    }
                                                    else //Ha Nem
                                                    {
                                                        // No runs off the UI thread here, so it switches
                                                        // back to the main thread to clear the view and hide
                                                        // the indicator and the fullscreen button.
                                                        Device.BeginInvokeOnMainThread(() =>
                                                        {
                                                            LayoutForWebview.Children.Clear();

                                                            ActivityIndicator.IsVisible = false;

                                                            FullscreenButton.IsVisible = false;
                                                        });
                                                        break;
                                                    }
                                                }
                                            }
                                        });
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + Ex.StackTrace, "GetKapcsHalo", "C:\\DEV\\Xamarin\\Melleno\\Melleno\\Melleno\\Pages\\Company\\CompanyPage.xaml.cs", 1324);
                                }
                            });
                            #endregion

                            #region UPCOMING REQUEST
                            return;
                            #endregion
                        }
                    }
                    catch (Exception Ex)
                    {

                    }
                }
                else if (KapcsHaloContent.Contains("TooManyAddressConnections") && KapcsHaloContent.Contains("ShowPopup") && KapcsHaloContent.Contains("PopupText") && KapcsHaloContent.Contains("FileName"))
                {
                    try
                    {
                        var json = JsonConvert.DeserializeObject<ApiModels.ContactNetworkShowPopup>(KapcsHaloContent);

                        if (json.ShowPopup == true)
                        {
                            #region DISPLAY ALERT
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                try
                                {
                                    if (json.PopupText != null && json.PopupText != "" && json.PopupOK != null && json.PopupOK != "" && json.PopupCancel != null && json.PopupCancel != "")
                                    {
                                        ShowAlert.DisplayQuestion("", json.PopupText, json.PopupCancel, json.PopupOK);

                                        await Task.Factory.StartNew(async delegate
                                        {
                                            while (true)
                                            {
                                                await Task.Delay(250);

                                                if (ShowAlert.Answer != null)
                                                {
                                                    if ((bool)ShowAlert.Answer) //Ha igen
                                                    {
                                                        // Yes behaves as in the previous popup: a new load
                                                        // with zero thresholds and no file name.
                                                        GetKapcsHalo(model, false, 0, 0, "");
                                                        break;
                                                    }
                                                    else //Ha Nem
                                                    {
                                                        // No loads again with the server's file name.
                                                        // Through fileNameParam, that name becomes
                                                        // KapcsHaloBaseUrl plus the file name in the
                                                        // download step.
                                                        GetKapcsHalo(model, false, 0, 0, json.FileName);
                                                        break;
                                                    }
                                                }
                                            }
                                        });
                                    }
                                }
                                catch (Exception Ex)
                                {
                                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + Ex.StackTrace, "GetKapcsHalo", "C:\\DEV\\Xamarin\\Melleno\\Melleno\\Melleno\\Pages\\Company\\CompanyPage.xaml.cs", 1391);
                                }
                            });
                            #endregion

                            #region UPCOMING REQUEST
                            return;
                            #endregion
                        }
                    }
                    catch (Exception Ex)
                    {

                    }
                }
                else
                {
                    #region FILLING THE KAPCS HALO LAYOUT IN THE UI THREAD
                    // The source is built before switching threads. Its BaseUrl lets relative
                    // links and resources in the HTML resolve against the server the content came
                    // from.
                    HtmlWebViewSource htmlSource = new HtmlWebViewSource();
                    htmlSource.BaseUrl = KapcsHaloBaseUrl;
                    htmlSource.Html = KapcsHaloContent;

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            // iOS uses the app's HybridWebView, which also gets the raw content
                            // and base URL directly. Every other platform gets a plain Forms
                            // WebView with Android zoom controls turned on.
                            if (Device.RuntimePlatform == "iOS")
                            {
                                var Webview = new HybridWebView()
                                {
                                    IsVisible = false,
                                    Content = KapcsHaloContent,
                                    BaseUrl = KapcsHaloBaseUrl,
                                    Opacity = 0,
                                };

                                Webview.HorizontalOptions = LayoutOptions.FillAndExpand;
                                Webview.VerticalOptions = LayoutOptions.FillAndExpand;

                                // Both web view variants route link taps through the same
                                // KapcsHaloWebView_Navigating handler.
                                Webview.Navigating += KapcsHaloWebView_Navigating;
                                Webview.Source = htmlSource;

                                if (ActivityIndicator.IsVisible) //Csak azt kell megjelenítenem, amit a UI szálon belül hölycsináltattam volt, ha még nincs megjelenítve
                                {
                                    LayoutForWebview.Children.Clear();

                                    LayoutForWebview.Children.Add(Webview);

                                    ActivityIndicator.IsVisible = false;

                                    // The grid, the fullscreen button and the web view are only
                                    // revealed here, after the old children have been cleared and
                                    // the new view has been added.
                                    LayoutGridForWebView.IsVisible = true;

                                    FullscreenButton.IsVisible = true;

                                    Webview.IsVisible = true;

                                    // The view was created with opacity 0, so this fades it in
                                    // over 250 ms instead of popping it in.
                                    Webview.FadeTo(1, 250);
                                }
                            }
                            else
                            {
                                var Webview = new Xamarin.Forms.WebView()
                                {
                                    IsVisible = false,
                                    Opacity = 0,
                                };

                                Webview.HorizontalOptions = LayoutOptions.FillAndExpand;
                                Webview.VerticalOptions = LayoutOptions.FillAndExpand;

                                // This Android platform call is applied in the non-iOS branch and
                                // enables pinch-zoom controls for the large network graph.
                                Webview.On<Android>().EnableZoomControls(true);

                                Webview.Navigating += KapcsHaloWebView_Navigating;
                                Webview.Source = htmlSource;

                                if (ActivityIndicator.IsVisible) //Csak azt kell megjelenítenem, amit a UI szálon belül hölycsináltattam volt, ha még nincs megjelenítve
                                {
                                    LayoutForWebview.Children.Clear();

                                    LayoutForWebview.Children.Add(Webview);

                                    ActivityIndicator.IsVisible = false;

                                    LayoutGridForWebView.IsVisible = true;

                                    FullscreenButton.IsVisible = true;

                                    Webview.IsVisible = true;

                                    Webview.FadeTo(1, 250);
                                }
                            }
                        }
                        catch (Exception Ex)
                        {
                            // The same logging pattern as above, so a rendering error is recorded
                            // instead of crashing the UI thread.
                            _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + Ex.StackTrace, "GetKapcsHalo", "C:\\DEV\\Xamarin\\Melleno\\Melleno\\Melleno\\Pages\\Company\\CompanyPage.xaml.cs", 1491);
                        }
                    });
                    #endregion
                }
            }
        }
        #endregion
    }
}
