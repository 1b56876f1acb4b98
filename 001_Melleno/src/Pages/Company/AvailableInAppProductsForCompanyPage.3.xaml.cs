using Syncfusion.ListView.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using System;
using System.Threading.Tasks;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Resx;
using Plugin.InAppBilling;
using System.Linq.Expressions;

namespace Melleno.Pages.Company
{
    public partial class AvailableInAppProductsForCompanyPage : ContentPage
    {

        public AvailableInAppProductsForCompanyPage()
        {
            InitializeComponent();
            // Runs in the background after a 250 ms delay, and only if the alert already holds an
            // answer. It then repeats the login check that follows a purchase.
            Task.Factory.StartNew(
            async () =>
            {
                await Task.Delay(250);
                if (ShowAlert.Answer != null)
                    await LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, new AvailableInAppProductsForUserPage(_dependencyContainer));

            }
            );
            // Converts the pixel width to device-independent units, which is what WidthRequest
            // uses.
            var screenWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
            HeaderCompanyInfo.WidthRequest = screenWidth - 140;

            InfoText.Text = AppResources.ScreenInAppInfo_CompanyPage;
            SearchInputLayout.Hint = AppResources.SearchEntryHintText;
        }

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
