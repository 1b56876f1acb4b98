/*
 * Builds the company page's function menu and starts loading its content once a company is opened.
 * ShowButtons first tells the main search page to show company history, then assembles one entry
 * button and nine feature buttons whose state depends on login and rights. It puts them on screen
 * from the main thread. For non-premium users it also greys out the save, e-mail, phone and web
 * menu items and shows the light footer. A delayed background step then adds the light or full
 * report view, or switches to the Kapcsolati_halo tab, before recording the company in history and
 * calling GetData.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.Helpers;
using Melleno.Models.ViewModels;
using Melleno.Resx;
using Melleno.Views.Company;
using Plugin.InAppBilling;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.TextInputLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    public partial class CompanyPage : ContentPage
    {
        /// <summary>
        /// Shared across all CompanyPage instances; each page's GetData clears it, so Share and Map
        /// use only the contact data of the company shown.
        /// </summary>
        public static ApiResponse<ContactFormLightResponse> contactFormResponse = new ApiResponse<ContactFormLightResponse>();
        /// <summary>
        /// Static, so one settings object is shared by every CompanyPage instance rather than kept
        /// per page; the same holds for IdovonalSettingsViewModelTemp below.
        /// </summary>
        public static Kapcsolati_halo_SettingsViewModel KapcsHaloSettingsViewModelTemp = new Kapcsolati_halo_SettingsViewModel();
        public static Idovonal_SettingsViewModel IdovonalSettingsViewModelTemp = new Idovonal_SettingsViewModel();
        /// <summary>
        /// Starts as null and nothing in ShowButtons assigns it, so code reading it must handle
        /// null until it is set.
        /// </summary>
        public static ApiResponse<GetAvailableProductsByCompanyResponse> AvailableInAppProducts = null;

        /// <summary>
        /// The four parameters are used only for the CompanyHistoryModel at the end, while the
        /// report view uses the page's own Id and Company. The awaiting caller resumes right after
        /// the first 250 ms delay, before any button is visible, because everything after that is
        /// queued main-thread or background work.
        /// </summary>
        internal async Task ShowButtons(string name, string address, int status, string id)
        {
            MessagingCenter.Send(MainSearchPage.MyMainSearchPage, "ShowCompanyHistory", "");
            await Task.Delay(250);
            var buttons = new List<FunctionMenuButton>();
            // Exactly one active entry button comes first: Report for a logged-in user,
            // Melleno_light otherwise. With the nine feature buttons below, the list always holds
            // ten buttons.
            if (App.CurrentUser.IsLoggedIn)
            {
                buttons.Add(AddFunctionButton(AppResources.ProductReport, "\uE90B", FunctionMenuButtonStatusEnum.active, FunctionButtonIdEnum.Report));
            }
            else
            {
                buttons.Add(AddFunctionButton(AppResources.Melleno_light, "\uE90B", FunctionMenuButtonStatusEnum.active, FunctionButtonIdEnum.Melleno_light));
            }
            // Every other function can be opened only when the user is logged in and holds the
            // matching right; otherwise the button is shown locked rather than hidden.
            buttons.Add(AddFunctionButton(AppResources.ContactNetworkTabHeader, "\uE909", App.CurrentUser.IsLoggedIn && App.CurrentUser.Rights.Contains(Rights.KapcsHalo) ? FunctionMenuButtonStatusEnum.normal : FunctionMenuButtonStatusEnum.locked, FunctionButtonIdEnum.Kapcsolati_halo));
            // For example, a logged-in user whose rights contain only Rights.CegKivonat sees
            // Cegkivonat as normal and the other eight feature buttons locked. A logged-out user
            // sees all nine locked whatever Rights holds.
            buttons.Add(AddFunctionButton(AppResources.CegelemzesTabHeader, "\uE902", App.CurrentUser.IsLoggedIn && App.CurrentUser.Rights.Contains(Rights.CegElemzes) ? FunctionMenuButtonStatusEnum.normal : FunctionMenuButtonStatusEnum.locked, FunctionButtonIdEnum.Cegelemzes));
            buttons.Add(AddFunctionButton(AppResources.CegkivonatTabHeader, "\uE907", App.CurrentUser.IsLoggedIn && App.CurrentUser.Rights.Contains(Rights.CegKivonat) ? FunctionMenuButtonStatusEnum.normal : FunctionMenuButtonStatusEnum.locked, FunctionButtonIdEnum.Cegkivonat));
            buttons.Add(AddFunctionButton(AppResources.CegtortenetTabHeader, "\uE904", App.CurrentUser.IsLoggedIn && App.CurrentUser.Rights.Contains(Rights.CegTortenet) ? FunctionMenuButtonStatusEnum.normal : FunctionMenuButtonStatusEnum.locked, FunctionButtonIdEnum.Cegtortenet));
            buttons.Add(AddFunctionButton(AppResources.BalanceTabHeader, "\uE900", App.CurrentUser.IsLoggedIn && App.CurrentUser.Rights.Contains(Rights.MerlegTar) ? FunctionMenuButtonStatusEnum.normal : FunctionMenuButtonStatusEnum.locked, FunctionButtonIdEnum.Merlegtar));
            buttons.Add(AddFunctionButton(AppResources.FirmauditTabheader, "\uE903", App.CurrentUser.IsLoggedIn && App.CurrentUser.Rights.Contains(Rights.Cegellenorzo) ? FunctionMenuButtonStatusEnum.normal : FunctionMenuButtonStatusEnum.locked, FunctionButtonIdEnum.Cegellenorzo));
            buttons.Add(AddFunctionButton(AppResources.IratjegyzekTabHeader, "\uE906", App.CurrentUser.IsLoggedIn && App.CurrentUser.Rights.Contains(Rights.Iratjegyzek) ? FunctionMenuButtonStatusEnum.normal : FunctionMenuButtonStatusEnum.locked, FunctionButtonIdEnum.Iratjegyzek));
            buttons.Add(AddFunctionButton(AppResources.IdovonalTabHeader, "\uE901", App.CurrentUser.IsLoggedIn && App.CurrentUser.Rights.Contains(Rights.IdoVonal) ? FunctionMenuButtonStatusEnum.normal : FunctionMenuButtonStatusEnum.locked, FunctionButtonIdEnum.Idovonal));
            buttons.Add(AddFunctionButton(AppResources.ContactFormTabHeader, "\uE90A", App.CurrentUser.IsLoggedIn && App.CurrentUser.Rights.Contains(Rights.KapcsolatAdatlap) ? FunctionMenuButtonStatusEnum.normal : FunctionMenuButtonStatusEnum.locked, FunctionButtonIdEnum.Kapcsolattartasi_adatlap));

            // Adding children to FunctionMenuButtonsLayout and changing labels touch the UI, so
            // this work is queued on the main thread. The buttons built above are not shown until
            // it runs.
            Device.BeginInvokeOnMainThread(delegate
            {
                foreach (var button in buttons)
                {
                    FunctionMenuButtonsLayout.Children.Add(button);
                }
                // Non-premium users still see the save, e-mail, phone and web items, but their
                // icon and text take the unfocused input colour from the app resources. A label
                // gets the premium suffix only when PremiumHider.IsVisible() returns true.
                if (App.CurrentUser.IsNotPremium)
                {
                    LightFooterLayout.IsVisible = true;

                    this.SaveCompanyMenuIcon.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                    this.SaveCompanyMenuText.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                    if (PremiumHider.IsVisible())
                    {
                        this.SaveCompanyMenuText.Text = AppResources.SaveCompany + " (" + AppResources.PremiumCapital + ")";
                    }
                    this.EmailMenuIcon.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                    this.EmailMenuText.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                    if (PremiumHider.IsVisible())
                    {
                        this.EmailMenuText.Text = AppResources.EmailAddressWithCapitalE + " (" + AppResources.PremiumCapital + ")";
                    }
                    this.PhoneMenuIcon.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                    this.PhoneMenuText.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                    if (PremiumHider.IsVisible())
                    {
                        this.PhoneMenuText.Text = AppResources.Phone + " (" + AppResources.PremiumCapital + ")";
                    }
                    this.WebMenuIcon.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                    this.WebMenuText.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
                    if (PremiumHider.IsVisible())
                    {
                        this.WebMenuText.Text = AppResources.OpenWebpage + " (" + AppResources.PremiumCapital + ")";
                    }
                }

                // The scroll view is made visible first so that its 250 ms fade to full opacity
                // can be seen. FadeTo is not awaited, so the next step starts while the fade runs.
                MainScrollView.IsVisible = true;
                MainScrollView.FadeTo(1, 250);

                // Runs off the main thread and is not awaited. Its 250 ms delay lets the report
                // content arrive at about the time the fade-in ends.
                Task.Factory.StartNew(async () =>
                {
                    await Task.Delay(250);
                    Device.BeginInvokeOnMainThread(delegate
                    {
                        // Non-premium users always get Riport_light. Premium users get Riport
                        // unless ShowKapcsHalo is set; in that case the ShowTab message opens the
                        // Kapcsolati_halo tab instead.
                        if (App.CurrentUser.IsNotPremium)
                        {
                            ContentLayout.Children.Add(new Riport_light(_dependencyContainer, this, Id, Company));
                        }
                        else
                        {
                            if (ShowKapcsHalo)
                            {
                                MessagingCenter.Send(this, "ShowTab", FunctionButtonIdEnum.Kapcsolati_halo);
                            }
                            else
                            {
                                ContentLayout.Children.Add(new Riport(_dependencyContainer, this, Id));
                            }
                        }
                    });
                    // These two calls run off the main thread, outside the queued delegate above,
                    // so they may start before the report view is added. The history entry is
                    // built from the values passed to ShowButtons, and GetData runs only after it
                    // is recorded.
                    CompanyHistory.Add(new CompanyHistoryModel(name, address, status, id), _dependencyContainer);
                    GetData();
                });
            });
            return;
        }

    }
}
