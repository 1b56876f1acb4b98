/*
 * Handles two CompanyPage actions: opening the in-app product list, and showing a full-screen view
 * built from server content. The zoom handler asks the API client for a URL and token, requests
 * that URL with no caching, bearer auth and the user's display language, then hands the response
 * text and base URL to KapcsHaloFullScreen.
 */
using System;
using System.Net.Http;
using System.Web;
using Melleno.Logic.Api.Interfaces;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.SharedPreferences;
using Xamarin.Forms;

namespace Melleno.Pages.Company
{
    public partial class CompanyPage : ContentPage
    {
        private void ShowAvailableInAppProducts(object sender, EventArgs e)
        {
            // When the company has no in-app products, the tap does nothing.
            if (HasInAppProducts)
            {
                Navigation.PushAsync(new AvailableInAppProductsForCompanyPage(_dependencyContainer, CompanyListElem, AvailableInAppProducts));
            }
        }

        private async void ZoomScreen(object sender, EventArgs e)
        {
            var httpClient = new System.Net.Http.HttpClient();

            httpClient.DefaultRequestHeaders.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue() { NoCache = true };

            // Synchronous call keyed by the current username and this page's Id; its Token, Url
            // and BaseUrl feed the steps below.
            var result = _dependencyContainer.Client.GetZoomUrl(App.CurrentUser.Username, Id);

            httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", result.Token);

            var lang = DisplayLanguage.hu;
            // Every branch overwrites the initial value, and unlisted languages fall back to
            // English.
            switch (SharedPreferences.ProgramLanguage)
            {
                case ProgramLanguages.HungarianLanguage:
                    lang = DisplayLanguage.hu;
                    break;
                case ProgramLanguages.EnglishLanguage:
                    lang = DisplayLanguage.en;
                    break;
                case ProgramLanguages.GermanLanguage:
                    lang = DisplayLanguage.de;
                    break;
                default:
                    lang = DisplayLanguage.en;
                    break;
            }

            // The header carries the enum member name, so DisplayLanguage.de sends "de".
            httpClient.DefaultRequestHeaders.Add("Accept-Language", lang.ToString());

            var response = await httpClient.GetAsync(result.Url);

            var json = await response.Content.ReadAsStringAsync();


            // The response body text is passed on unparsed, with BaseUrl.
            await Navigation.PushAsync(new KapcsHaloFullScreen(_dependencyContainer, json, result.BaseUrl));
        }
    }
}
