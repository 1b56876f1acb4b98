/*
 * Fetches a company's timeline as server-rendered markup and shows it in a web view on the company
 * page. GetIdovonal first asks the API client for a URL and bearer token built from the timeline
 * settings. It then downloads the content with that token and keeps the content and base URL in
 * page fields, so a later call with reload set can redraw from them without network traffic.
 * Before touching the UI it checks that the timeline menu button is still active. All UI changes
 * run on the main thread, where a visible activity indicator marks that a result is still awaited.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ViewModels;
using Melleno.Resx;
using Newtonsoft.Json;
using System;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Melleno.Models.SharedPreferences;
using Melleno.Models.ApiModels;
using Melleno.Logic.Api.Interfaces;

namespace Melleno.Pages.Company
{
    public partial class CompanyPage : ContentPage
    {
        /// <summary>
        /// With reload false the timeline is requested afresh. With reload true the request and
        /// download are skipped and IdovonalContent and IdovonalBaseUrl from an earlier successful
        /// fetch are shown again, so those fields must already be set. If the API client returns
        /// null, or a response without Url or Token, a fresh call ends without changing the UI.
        /// </summary>
        private async Task GetIdovonal(bool reload = false)
        {
            UrlResponse apiResponse = new UrlResponse();
            if (!reload)
            {
                // imagemap is always sent as true; the date range and the four content flags are
                // read from IdovonalSettingsViewModelTemp at the moment of the call.
                apiResponse = _dependencyContainer.Client.GetTimelineUrl(new TimelineRequest()
                {
                    cid = Id,
                    startdate = IdovonalSettingsViewModelTemp.StartDate,
                    enddate = IdovonalSettingsViewModelTemp.EndDate,
                    finance = IdovonalSettingsViewModelTemp.FinancialData,
                    negative = IdovonalSettingsViewModelTemp.NegativeInformation,
                    ownership = IdovonalSettingsViewModelTemp.OwnerConnections,
                    positive = IdovonalSettingsViewModelTemp.PositiveInformation,
                    imagemap = true
                });
            }

            if (reload || (apiResponse != null && apiResponse.Url != null && apiResponse.Token != null))
            {
                HttpResponseMessage response = null;
                if (!reload)
                {
                    // Kept in a field because the reload path has no apiResponse but still needs
                    // this base URL to resolve relative links in the markup.
                    IdovonalBaseUrl = apiResponse.BaseUrl;
                    HttpClient client = new HttpClient();
                    // No-cache asks caches not to answer with a stored copy, so a changed request
                    // yields fresh content.
                    client.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue { NoCache = true };
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", apiResponse.Token);

                    // Maps the app language to the Accept-Language value: Hungarian sends hu,
                    // German sends de, and English or any other language sends en.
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
                    client.DefaultRequestHeaders.Add("Accept-Language", displayLanguage.ToString());
                    // A failed request is swallowed and leaves response null, which later leads to
                    // the server-communication error alert, provided the timeline button is still
                    // active.
                    try
                    {
                        response = await client.GetAsync(apiResponse.Url);
                    }
                    catch (Exception)
                    {

                    }

                }
                // The download can take a while. If by now the timeline button is no longer
                // active, the result is dropped with no UI change at all, including no error
                // alert.
                var isactive = true;
                foreach (var senderItem in FunctionMenuButtonsLayout.Children)
                {
                    FunctionMenuButtonViewModel viewmodel = senderItem.BindingContext as FunctionMenuButtonViewModel;
                    if (viewmodel.Id == FunctionButtonIdEnum.Idovonal)
                    {
                        if (viewmodel.Status != FunctionMenuButtonStatusEnum.active)
                        {
                            isactive = false;
                        }
                    }
                }
                if (isactive == false)
                {
                    return;
                }
                if (reload || (response != null && response.IsSuccessStatusCode))
                {
                    if (!reload)
                    {
                        // Stored in a field so that a later reload call can show it again without
                        // downloading.
                        IdovonalContent = await response.Content.ReadAsStringAsync();
                    }

                    // Content holding both "valid" and "text" is taken as a JSON verdict rather
                    // than page markup. If it parses with valid false, an alert replaces the page;
                    // if parsing fails it is shown as markup; if valid is true, nothing is shown
                    // and the activity indicator stays up.
                    var isMarkup = true;
                    if (IdovonalContent.Contains("valid")
                        && IdovonalContent.Contains("text"))
                    {
                        try
                        {
                            OnlyValidJson jsonresult = JsonConvert.DeserializeObject<OnlyValidJson>(IdovonalContent);
                            isMarkup = false;
                            if (jsonresult.valid == false)
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    try
                                    {
                                        FullscreenButton.IsVisible = false;
                                        // A null or empty server text falls back to the localized
                                        // default message.
                                        if (jsonresult.text != null && jsonresult.text != "")
                                        {
                                            ShowAlert.DisplayAlert("", jsonresult.text, "OK");
                                        }
                                        else
                                        {
                                            ShowAlert.DisplayAlert("", AppResources.YouCannotViewThisPage, "OK");
                                        }
                                        if (ActivityIndicator.IsVisible)
                                        {
                                            LayoutForWebview.Children.Clear();
                                            ActivityIndicator.IsVisible = false;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        _dependencyContainer.LoggerClass.LogError($"Id: {Id}{Environment.NewLine}{ex.StackTrace}");
                                    }
                                    return;
                                });
                                return;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (isMarkup)
                    {
                        var source = new HtmlWebViewSource();
                        source.BaseUrl = IdovonalBaseUrl;
                        source.Html = IdovonalContent;
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                // Created hidden and fully transparent so the FadeTo below brings
                                // it from opacity 0 to 1 over 250 ms once it is placed.
                                var webview = new WebView
                                {
                                    IsVisible = false,
                                    Opacity = 0,
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    VerticalOptions = LayoutOptions.FillAndExpand,
                                    Source = source
                                };

                                // A visible activity indicator means the content area is still
                                // waiting. If it is already hidden, this web view is never added,
                                // so whatever is shown already stays in place.
                                if (ActivityIndicator.IsVisible)
                                {
                                    LayoutForWebview.Children.Clear();
                                    LayoutForWebview.Children.Add(webview);
                                    ActivityIndicator.IsVisible = false;
                                    LayoutGridForWebView.IsVisible = true;
                                    FullscreenButton.IsVisible = false;
                                    webview.IsVisible = true;
                                    webview.FadeTo(1, 250);
                                }
                            }
                            catch (Exception ex)
                            {
                                _dependencyContainer.LoggerClass.LogError($"Id: {Id}{Environment.NewLine}{ex.StackTrace}");
                            }
                        });
                    }
                }
                else
                {
                    // Reached when the download failed or returned a non-success status: the
                    // indicator is hidden and a generic server-communication error alert is shown.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            ActivityIndicator.IsVisible = false;
                            ShowAlert.DisplayAlert(AppResources.ErrorMessage, AppResources.ErrorDuringServerCommunication, "OK");
                        }
                        catch (Exception ex)
                        {
                            _dependencyContainer.LoggerClass.LogError($"Id: {Id}{Environment.NewLine}{ex.StackTrace}");
                        }
                    });
                }
            }

        }
    }
}
