// Left out of the build: this member of AvailableInAppProductsForCompanyPage belongs to another
// program (it reads IsSuccessful and id, which this app's ApiResponse and PurchaseProductResponse do
// not have) and nothing calls it. Moved here from AvailableInAppProductsForCompanyPage.Constructor.xaml.cs
// unchanged.
using System;
using System.Threading.Tasks;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Resx;
using Xamarin.Forms;

namespace Melleno.Pages.Company
{
    public partial class AvailableInAppProductsForCompanyPage
    {
        /// <summary>
        /// Shows the outcome of a purchase request. It counts as a success only when the call
        /// succeeded and the response carries a non-empty id. Every other case shows the failure
        /// alert with the error from the response.
        /// </summary>
        public async Task GalralorPurchaseProcessAsync(ApiResponse<PurchaseProductResponse> galralorPurchaseResponse)
        {
            if (galralorPurchaseResponse.IsSuccessful && !String.IsNullOrEmpty(galralorPurchaseResponse.Response.id))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    ShowAlert.DisplayAlert("", AppResources.PurchaseSuccessful, "OK", true);
                    await Task.Factory.StartNew(
                        async () =>
                        {
                            // Polls every 250 ms until the user answers the success alert, so the
                            // login check and page change only start after the message is
                            // dismissed. If no answer is ever set, this loop never ends.
                            while (ShowAlert.Answer == null)
                            {
                                await Task.Delay(250);
                            }

                            await LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, new AvailableInAppProductsForUserPage(_dependencyContainer));
                        }
                    );
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ShowAlert.DisplayAlert(AppResources.PurchaseFailed, galralorPurchaseResponse.Response.error, "OK", false);
                });
            }

        }
    }
}
