using Melleno.Models.ApiModels;
using Melleno.Pages;
using Melleno.Pages.Company;
using Melleno.Resx;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Melleno.Logic.Helpers
{
    /// <summary>
    /// The company quick search behind the search box in the page headers.
    /// </summary>
    public static class SearchCompany
    {
        /// <summary>
        /// Searches companies by name. Exactly one hit opens the company, several open the result
        /// list, none shows a no-result alert. Text shorter than 3 characters is not sent. With
        /// removeCurrentPage the new page replaces the page the search was started from, otherwise
        /// it is pushed on top of it.
        /// </summary>
        public static async Task QuickSearch(DependencyContainer dependencyContainer, INavigation navigation, Page page, string text, bool removeCurrentPage = false)
        {
            if (text == null || text.Length < 3)
            {
                await ShowAlert.DisplayAlert(AppResources.NotEnoughData, AppResources.TypeInAtLeastThreeCharacters, "OK");
                return;
            }

            CegLista resultList = null;
            try
            {
                resultList = await Search(dependencyContainer, text);
            }
            catch (Exception ex)
            {
                dependencyContainer.LoggerClass.LogError(ex.Message);
            }

            if (resultList == null || resultList.list == null || resultList.list.Count == 0)
            {
                await ShowAlert.DisplayAlert("", AppResources.NoResultForThisSearchPhrase, "OK");
                return;
            }

            Page resultPage;
            if (resultList.list.Count == 1)
            {
                var name = resultList.list[0].HosszuNev;
                if (resultList.list[0].RovidNev != null && resultList.list[0].RovidNev != "")
                {
                    name = resultList.list[0].RovidNev;
                }
                resultPage = new CompanyPage(dependencyContainer, name, resultList.list[0].Szekhely, resultList.list[0].AllapotKod, resultList.list[0].CID);
            }
            else
            {
                resultPage = new CompanySearchResultPage(dependencyContainer, resultList, text);
            }

            if (removeCurrentPage)
            {
                navigation.InsertPageBefore(resultPage, page);
                await navigation.PopAsync();
            }
            else
            {
                await navigation.PushAsync(resultPage);
            }
        }

        /// <summary>
        /// Premium users get QuickSearch limited by CompanySearchMaxCount. Others get Light, which
        /// also sends the app version and a device id and uses MaxLightClientNumber as its limit.
        /// Both return Response.exact; a failed call returns null.
        /// </summary>
        public static async Task<CegLista> Search(DependencyContainer dependencyContainer, string text)
        {
            CegLista resultList = null;
            var successful = false;
            if (App.CurrentUser.IsPremium)
            {
                var response = await dependencyContainer.Client.QuickSearch(new QuickSearchRequest
                {
                    cegnev = text,
                    maxcount = Constants.CompanySearchMaxCount
                });
                resultList = response.Response.exact;
                successful = response.WasSuccessful;
            }
            else
            {
                var response = await dependencyContainer.Client.Light(new LightRequest
                {
                    version = Constants.AppVersion,
                    deviceid = new DeviceId().GetId(),
                    name = text,
                    maxcount = Constants.MaxLightClientNumber
                });
                resultList = response.Response.exact;
                successful = response.WasSuccessful;
            }

            if (!successful)
            {
                return null;
            }
            return resultList;
        }
    }
}
