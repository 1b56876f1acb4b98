/*
 * Sets up the company in-app products page: loads the XAML, schedules a delayed in-app login
 * check, then sizes the header to the screen and fills localized texts.
 */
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
            // Runs on another task after 250 ms without being awaited, and only when
            // ShowAlert.Answer is non-null.
            Task.Factory.StartNew(
            async () =>
            {
                await Task.Delay(250);
                if (ShowAlert.Answer != null)
                    await LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, new AvailableInAppProductsForUserPage(_dependencyContainer));

            }
            );
            // Pixels over density gives device-independent width: 1080 at density 3 is 360, so the
            // header gets 220.
            var screenWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
            HeaderCompanyInfo.WidthRequest = screenWidth - 140;

            InfoText.Text = AppResources.ScreenInAppInfo_CompanyPage;
            SearchInputLayout.Hint = AppResources.SearchEntryHintText;
        }

    }
}
