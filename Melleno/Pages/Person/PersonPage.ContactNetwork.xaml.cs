/*
 * Fetches a person's contact network graph and shows it inside PersonPage. The method waits for a
 * yes or no from ShowAlert, asks the API client for a URL built from the settings view model, then
 * downloads that URL with a bearer token and a language header. The body and base URL are cached
 * in KapcsHaloContent and KapcsHaloBaseUrl, so a reload can render them again without a new
 * request. A JSON control message in the body raises an alert, or a question whose answer calls
 * GetKapcsHalo again; any other body is rendered as HTML in a WebView inside LayoutForWebview. UI
 * changes go through Device main-thread calls, and ActivityIndicator and FullscreenButton reflect
 * the loading state.
 */
using System;
using System.Net.Http;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melleno.Logic;
using Melleno.Logic.Api;
using Melleno.Logic.Helpers;
using Melleno.Models.SharedPreferences;
using Melleno.Resx;
using Melleno.Logic.Api.Interfaces;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Net;
using System.Linq;
using Xamarin.CommunityToolkit.UI.Views;
using Plugin.FirebaseAnalytics;

namespace Melleno.Pages.Person
{
    public partial class PersonPage : ContentPage
    {
        /// <summary>
        /// With reload true, no request is made and the cached KapcsHaloContent and
        /// KapcsHaloBaseUrl are rendered again. A non-empty fileNameParam fetches KapcsHaloBaseUrl
        /// plus that name instead of the returned URL. The two integer parameters are passed
        /// unchanged into the request as dismissover and omitaddressconnectionsover.
        /// </summary>
        private async void GetKapcsHaloFromUrl(Kapcsolati_halo_SettingsViewModel model, bool reload, int dismissoverParam, int omitaddressconnectionsoverParam, string fileNameParam)
        {

            // The method expects a dialog already shown through ShowAlert. It polls Answer every
            // 250 ms until the dialog sets it. If Answer already holds a value, possibly left from
            // an earlier dialog, the wait is skipped.
            if (ShowAlert.Answer.HasValue == false)
            {
                while (true)
                {
                    await Task.Delay(250);

                    if (ShowAlert.Answer.HasValue)
                    {
                        break;
                    }
                }
            }

            // A false answer means the user declined, so unless a file name is given the loading
            // state is cleared and nothing is requested.
            if (ShowAlert.Answer.Value == true || fileNameParam != "")
            {
                // The two flags map to a Validity value. Both true gives invalid, and only
                // InvalidRelationships true gives deprecated. Both false gives valid. If only
                // ObsoleteRelationships is true, no branch matches and the starting value valid is
                // kept.
                Validity validity = Validity.valid;

                //Érvényesség megadása a változók alapján
                if (model.InvalidRelationships && model.ObsoleteRelationships)
                {
                    validity = Validity.invalid;
                }
                else if (model.InvalidRelationships && model.ObsoleteRelationships == false)
                {
                    validity = Validity.deprecated;
                }
                else if (model.InvalidRelationships == false && model.ObsoleteRelationships == false)
                {
                    validity = Validity.valid;
                }

                // This starts as a non-null empty instance. On the reload path it is never filled,
                // and the check below relies on reload alone.
                UrlResponse response = new UrlResponse();

                if (reload == false)
                {
                    // imagemap and links are always requested as true. Every other option comes
                    // from the settings model, the person ID or the two limit parameters.
                    response = _dependencyContainer.Client.GetContactNetworkUrl(new ContactNetworkRequest()
                    {
                        cid = _person.ID.ToString(),
                        year = model.YearBack,
                        predsucc = model.PredecessorSuccessor,
                        manager = model.EligibleForRegistration,
                        owner = model.Owner,
                        validity = validity,
                        onlyoperating = model.HideCompaniesRemoved,
                        clientinfo = model.AdditionalInformation,
                        addressconnections = model.AddressRelationshipNetwork,
                        vt = model.VTShownSeparately,
                        incompleteaddresses = model.AlsoKnownAsHouseNumber,
                        imagemap = true,
                        links = true,
                        date = model.PeriodDate,
                        dismissover = dismissoverParam,
                        omitaddressconnectionsover = omitaddressconnectionsoverParam
                    });
                }

                // On the request path, a null response or one missing Url or Token makes the
                // method end silently. The loading state stays as it was in that case.
                if (reload == true || (response != null && response.Url != null && response.Token != null))
                {

                    HttpResponseMessage resp = null;

                    if (reload == false)
                    {
                        // The base URL is stored before the download. Reloads, file-name requests
                        // and the HtmlWebViewSource below all resolve against it.
                        KapcsHaloBaseUrl = response.BaseUrl;

                        var httpClient = new HttpClient();

                        // No-cache asks the server and intermediaries for fresh content, so a
                        // changed network is not served from a cache.
                        httpClient.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue()
                        {
                            NoCache = true
                        };

                        // The token from GetContactNetworkUrl authorises the download of its URL.
                        // A rejected token surfaces as the 401 handled at the end.
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", response.Token);

                        // The app language picks the content language. Hungarian gives hu, German
                        // gives de, and English or any other value gives en.
                        DisplayLanguage displayLanguage = DisplayLanguage.hu;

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

                        // The enum member name is sent as the header value. For example,
                        // DisplayLanguage.de is sent as "de".
                        httpClient.DefaultRequestHeaders.Add("Accept-Language", displayLanguage.ToString());

                        // An empty file name fetches the URL the API returned. Otherwise the file
                        // name is appended directly to the base URL, with no separator added.
                        if (fileNameParam == "")
                        {
                            resp = await httpClient.GetAsync(response.Url);
                        }
                        else
                        {
                            resp = await httpClient.GetAsync(KapcsHaloBaseUrl + fileNameParam);
                        }
                    }

                    // On reload, resp stays null, but the short-circuit on reload keeps it from
                    // being read.
                    if (reload || resp.IsSuccessStatusCode)
                    {
                        if (reload == false)
                        {
                            // The body is cached here so that a later call with reload true can
                            // render it without downloading.
                            KapcsHaloContent = await resp.Content.ReadAsStringAsync();
                        }

                        // The service sends JSON control messages in place of HTML. They are told
                        // apart by substring checks before parsing. Only content starting with a
                        // brace enters this branch, so a real page holding these words is rendered.
                        if (KapcsHaloContent.TrimStart().StartsWith("{") && KapcsHaloContent.Contains("valid") && KapcsHaloContent.Contains("text"))
                        {
                            try
                            {
                                // A parse failure here is swallowed by the empty catch, and
                                // nothing is shown.
                                OnlyValidJson json = JsonConvert.DeserializeObject<OnlyValidJson>(KapcsHaloContent);

                                // Only valid equal to false reacts. A message with valid true
                                // falls through, and nothing is rendered.
                                if (json.valid == false)
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        try
                                        {
                                            // The server text is preferred. An empty or missing
                                            // text falls back to the localised
                                            // YouCannotViewThisPage message.
                                            if (json.text != null && json.text != "")
                                            {
                                                ShowAlert.DisplayAlert("", json.text, "OK", false);
                                            }
                                            else
                                            {
                                                ShowAlert.DisplayAlert("", AppResources.YouCannotViewThisPage, "OK", false);
                                            }

                                            // Loading is stopped here only if it is still shown.
                                            // Clearing the layout removes any partial content.
                                            if (ActivityIndicator.IsVisible == true)
                                            {
                                                LayoutForWebview.Children.Clear();

                                                ActivityIndicator.IsVisible = false;
                                            }
                                        }
                                        catch (Exception Ex)
                                        {
                                            _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + Ex.StackTrace, "GetKapcsHalo");
                                        }
                                    });
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else if (KapcsHaloContent.Contains("TooManyConnections") && KapcsHaloContent.Contains("ShowPopup") && KapcsHaloContent.Contains("PopupText"))
                        {
                            try
                            {
                                ContactNetworkShowPopup json = JsonConvert.DeserializeObject<ContactNetworkShowPopup>(KapcsHaloContent);

                                if (json.ShowPopup == true)
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        try
                                        {
                                            // The question is shown only when the text and both
                                            // button labels are non-empty. Otherwise nothing
                                            // happens, and the loading state is left as it is.
                                            if (json.PopupText != null && json.PopupText != "" && json.PopupOK != null && json.PopupOK != "" && json.PopupCancel != null && json.PopupCancel != "")
                                            {
                                                // The labels are passed as cancel then OK, matching
                                                // the order in which DisplayQuestion takes them.
                                                ShowAlert.DisplayQuestion("", json.PopupText, json.PopupCancel, json.PopupOK);

                                                await Task.Factory.StartNew(async () =>
                                                {
                                                    // This waits in a background task for the reply, so
                                                    // the main thread is not blocked while it polls.
                                                    if (ShowAlert.Answer.HasValue == false)
                                                    {
                                                        while (true)
                                                        {
                                                            await Task.Delay(250);

                                                            if (ShowAlert.Answer.HasValue)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }

                                                    // Accepting calls GetKapcsHalo with both limits zero
                                                    // and no file name. Declining clears the view and
                                                    // hides the loading and fullscreen controls.
                                                    if (ShowAlert.Answer.Value == true)
                                                    {
                                                        GetKapcsHalo(model, false, 0, 0, "");
                                                    }
                                                    else
                                                    {
                                                        Device.BeginInvokeOnMainThread(() =>
                                                        {
                                                            LayoutForWebview.Children.Clear();

                                                            ActivityIndicator.IsVisible = false;

                                                            FullscreenButton.IsVisible = false;
                                                        });
                                                    }
                                                });
                                            }
                                        }
                                        catch (Exception Ex)
                                        {
                                            _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + Ex.StackTrace, "GetKapcsHalo");
                                        }
                                    });
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else if (KapcsHaloContent.Contains("TooManyAddressConnections") && KapcsHaloContent.Contains("ShowPopup") && KapcsHaloContent.Contains("PopupText") && KapcsHaloContent.Contains("FileName"))
                        {
                            try
                            {
                                ContactNetworkShowPopup json = JsonConvert.DeserializeObject<ContactNetworkShowPopup>(KapcsHaloContent);

                                if (json.ShowPopup == true)
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        try
                                        {
                                            if (json.PopupText != null && json.PopupText != "" && json.PopupOK != null && json.PopupOK != "" && json.PopupCancel != null && json.PopupCancel != "")
                                            {
                                                ShowAlert.DisplayQuestion("", json.PopupText, json.PopupCancel, json.PopupOK);

                                                await Task.Factory.StartNew(async () =>
                                                {
                                                    if (ShowAlert.Answer.HasValue == false)
                                                    {
                                                        while (true)
                                                        {
                                                            await Task.Delay(250);

                                                            if (ShowAlert.Answer.HasValue)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }

                                                    // Accepting calls GetKapcsHalo with both limits zero
                                                    // and no file name. Declining calls it with the file
                                                    // name from the message. Because this method skips
                                                    // the declined check when a file name is given, that
                                                    // request still downloads.
                                                    if (ShowAlert.Answer.Value == true)
                                                    {
                                                        GetKapcsHalo(model, false, 0, 0, "");
                                                    }
                                                    else
                                                    {
                                                        GetKapcsHalo(model, false, 0, 0, json.FileName);
                                                    }
                                                });
                                            }
                                        }
                                        catch (Exception Ex)
                                        {
                                            _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + Ex.StackTrace, "GetKapcsHalo");
                                        }
                                    });
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else
                        {
                            //Felépítjük a Webview-t és beállítjuk a tartalmat
                            HtmlWebViewSource htmlSource = new HtmlWebViewSource();
                            // Setting the base URL lets relative links and images in the HTML
                            // resolve against the service the page came from.
                            htmlSource.BaseUrl = KapcsHaloBaseUrl;
                            htmlSource.Html = KapcsHaloContent;

                            // The WebView is built and attached inside this main-thread callback,
                            // because the response arrives off the UI thread after the awaits.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                // Version "1" gives the displayed webviewForImage a height of half
                                // of its own width. A width of 800, for example, gives a height of
                                // 400.
                                if (SharedPreferences.NewContactNetworkVersion == "1")
                                {
                                    // This view gets no Navigating handler, unlike the one in the
                                    // other branch. Its two Navigated handlers are the only
                                    // reactions to its load.
                                    WebView webviewForImage = new WebView();
                                    webviewForImage.Source = htmlSource;
                                    webviewForImage.Navigated += (sender, e) =>
                                    {
                                        Device.InvokeOnMainThreadAsync(() =>
                                        {
                                            if (ActivityIndicator.IsVisible == true)
                                            {
                                                LayoutForWebview.Children.Clear();

                                                ActivityIndicator.IsVisible = false;
                                            }

                                            // This check always holds here, because the step above
                                            // hides the indicator whenever it was visible.
                                            if (ActivityIndicator.IsVisible == false)
                                            {
                                                if (FullscreenButton.IsVisible == false)
                                                {
                                                    // The chained assignment turns on the fullscreen
                                                    // button, the menu text and the menu button
                                                    // together. It does so only the first time, while
                                                    // the fullscreen button is still hidden.
                                                    FullscreenButton.IsVisible =
                                                        KapcsHaloMenuText.IsVisible =
                                                            KapcsHaloMenuButton.IsVisible = true;
                                                }

                                                // Clearing first makes the new view replace whatever
                                                // the layout held, so repeated Navigated events
                                                // never stack views.
                                                LayoutForWebview.Children.Clear();

                                                LayoutForWebview.Children.Add(webviewForImage);
                                            }
                                        });
                                    };

                                    webviewForImage.Navigated += (sender, e) =>
                                    {
                                        Device.InvokeOnMainThreadAsync(async () =>
                                        {
                                            // Width is -1 or 0 until the view has been laid out.
                                            // The loop waits in 250 ms steps before it derives the
                                            // height.
                                            while (webviewForImage.Width == -1 || webviewForImage.Width == 0)
                                            {
                                                await Task.Delay(250);
                                            }

                                            webviewForImage.HeightRequest = webviewForImage.Width / 2;
                                        });
                                    };
                                }
                                else
                                {
                                    WebView webview = new WebView();
                                    // The Navigating handler is attached before Source is set, so
                                    // it sees the first navigation as well.
                                    webview.Navigating += KapcsHaloWebView_Navigating;
                                    webview.Source = htmlSource;
                                    webview.Navigated += (sender, e) =>
                                    {
                                        Device.InvokeOnMainThreadAsync(() =>
                                        {
                                            if (ActivityIndicator.IsVisible == true)
                                            {
                                                LayoutForWebview.Children.Clear();

                                                ActivityIndicator.IsVisible = false;
                                            }

                                            // This check always holds here, because the step above
                                            // hides the indicator whenever it was visible.
                                            if (ActivityIndicator.IsVisible == false)
                                            {
                                                if (FullscreenButton.IsVisible == false)
                                                {
                                                    // The chained assignment turns on the fullscreen
                                                    // button, the menu text and the menu button
                                                    // together. It does so only the first time, while
                                                    // the fullscreen button is still hidden.
                                                    FullscreenButton.IsVisible =
                                                        KapcsHaloMenuText.IsVisible =
                                                            KapcsHaloMenuButton.IsVisible = true;
                                                }

                                                // The view added below for loading is removed and
                                                // added back here, which leaves it as the layout's
                                                // only child once its content has loaded.
                                                LayoutForWebview.Children.Clear();

                                                LayoutForWebview.Children.Add(webview);
                                            }
                                        });
                                    };
                                    // The web view loads only once it is on the page.
                                    LayoutForWebview.Children.Add(webview);
                                }
                            });
                        }
                    }
                    else
                    {
                        // Only 401 Unauthorized gets a reaction, which is GoPremium on the main
                        // thread. Other failure codes end the method with the loading state
                        // unchanged.
                        if (resp.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                GoPremium();
                            });
                        }
                    }
                }
            }
            else
            {
                // The declined path resets the view, so the loading indicator and fullscreen
                // button do not stay visible.
                Device.BeginInvokeOnMainThread(() =>
                {
                    LayoutForWebview.Children.Clear();

                    ActivityIndicator.IsVisible = false;

                    FullscreenButton.IsVisible = false;
                });
            }
        }
    }
}
