/*
 * Code-behind for a page where the user asks for an offer on premium products. The constructor
 * builds a fixed list of ten products, shows the selected ones as chips, and pre-fills the name
 * fields from the current user. When PremiumHider.IsVisible() is false, it shows an alternative
 * layout instead. The same products collection goes to PremiumProductListPage for selection, and
 * UpdateProductListChips rebuilds the chips from it. RequestForClicked validates the form,
 * collects the Ids of selected products and sends them on a background task, then shows the
 * outcome through alerts on the main thread.
 */
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.SharedPreferences;
using Melleno.Models.ViewModels;
using Melleno.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Melleno.Resx;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PremiumPromotionPage : ContentPage
    {
        /// <summary>
        /// Gives access to the API client and logger used by the request and error paths, and is
        /// passed on to LoginPage.
        /// </summary>
        private DependencyContainer _dependencyContainer;
        /// <summary>
        /// The one collection behind both the chips and the request body; its Selected flags decide
        /// what is shown and sent.
        /// </summary>
        private ObservableCollection<SelectedPremiumProductListModel> products;

        /// <summary>
        /// Set to this in the constructor, so it refers to the most recently constructed page and
        /// is overwritten by each new one.
        /// </summary>
        public static PremiumPromotionPage myPremiumPromotionPagePage;

        public PremiumPromotionPage(DependencyContainer dependencyContainer)
        {
            // Records the screen name and a load event before the XAML is built.
            Analytics.SetCurrentScreen("Prémium promóció");
            Analytics.LogEvent("PageLoaded");

            InitializeComponent();
            _dependencyContainer = dependencyContainer;
            myPremiumPromotionPagePage = this;

            // The logo is an embedded resource in App's assembly, so the name must match its
            // manifest resource name exactly.
            GalralorLogo.Source = ImageSource.FromResource("Melleno.Images.melleno_page_logo.png", typeof(App).GetTypeInfo().Assembly);

            // The products must exist before UpdateProductListChips runs, because it iterates over
            // them.
            CreateProductList();
            UpdateProductListChips();
            // Only non-empty stored values are copied, so empty profile fields leave the entries
            // at their XAML defaults.
            if (App.CurrentUser.Name != null && App.CurrentUser.Name != "")
            {
                NameEntry.Text = App.CurrentUser.Name;
            }
            if (App.CurrentUser.CompanyName != null && App.CurrentUser.CompanyName != "")
            {
                CompanyNameEntry.Text = App.CurrentUser.CompanyName;
            }

            // When this is false, the premium form is hidden and one of two sub-layouts is shown,
            // chosen by whether the user is logged in.
            if (!PremiumHider.IsVisible())
            {
                this.PremiumLayout.IsVisible = false;
                this.IosNotPremiumLayout.IsVisible = true;
                if (App.CurrentUser.IsLoggedIn)
                {
                    this.IosNotPremiumIsLoggedIn.IsVisible = true;
                }
                else
                {
                    this.IosNotPremiumIsNotLoggedIn.IsVisible = true;
                }
            }

        }

        /// <summary>
        /// Builds a new collection, replacing any earlier one, with a localized display name, a
        /// SharedPreferences value and a fixed text for each product; the list order is the order
        /// of chips and Ids later.
        /// </summary>
        private void CreateProductList()
        {
            products = new ObservableCollection<SelectedPremiumProductListModel>();
            products.Add(new SelectedPremiumProductListModel(AppResources.ProductReport, SharedPreferences.ProductReport, "Riport"));
            products.Add(new SelectedPremiumProductListModel(AppResources.ProductConnectionNetwork, SharedPreferences.ProductConnectionNetwork, "Kapcsolati háló"));
            products.Add(new SelectedPremiumProductListModel(AppResources.ProductCompanyAnalysis, SharedPreferences.ProductCompanyAnalysis, "Cégelemzés"));
            products.Add(new SelectedPremiumProductListModel(AppResources.ProductCertificateOfIncorporation, SharedPreferences.ProductCertificateOfIncorporation, "Cégkivonat"));
            products.Add(new SelectedPremiumProductListModel(AppResources.ProductCompanyHistory, SharedPreferences.ProductCompanyHistory, "Cégtörténet"));
            products.Add(new SelectedPremiumProductListModel(AppResources.ProductBalance, SharedPreferences.ProductBalance, "Mérlegtár"));
            products.Add(new SelectedPremiumProductListModel(AppResources.ProductCompanyInspector, SharedPreferences.ProductCompanyInspector, "Cégellenőrző"));
            products.Add(new SelectedPremiumProductListModel(AppResources.ProductDocumentList, SharedPreferences.ProductDocumentList, "Iratjegyzék"));
            products.Add(new SelectedPremiumProductListModel(AppResources.ProductTimeline, SharedPreferences.ProductTimeline, "Idővonal"));
            products.Add(new SelectedPremiumProductListModel(AppResources.ProductContact, SharedPreferences.ProductContact, "Kapcsolattartás"));
        }

        /// <summary>
        /// Rebuilds the chips from scratch on each call, so repeated calls never duplicate them.
        /// For example, 3 of 10 selected gives 3 chips and a visible chip layout, while 0 selected
        /// hides it and shows the notification.
        /// </summary>
        public void UpdateProductListChips()
        {
            PremiumProductChipsLayout.Children.Clear();
            foreach (var product in products)
            {
                if (product.Selected)
                {
                    PremiumProductChipsLayout.Children.Add(new PremiumProductChip(product.Name));
                }
            }
            if (PremiumProductChipsLayout.Children.Count == 0)
            {
                PremiumProductChipsLayout.IsVisible = false;
                NoProductsSelectedNotification.IsVisible = true;
            } else
            {
                PremiumProductChipsLayout.IsVisible = true;
                NoProductsSelectedNotification.IsVisible = false;
            }
        }

        private async void Cancel(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private async void MoreInformationClicked(object sender, EventArgs e)
        {
			await Xamarin.Essentials.Launcher.OpenAsync(new Uri("https://www.companydata.example/arajanlat-kerese"));
		}

        /// <summary>
        /// Passes the same collection instance, so Selected changes made on that page are seen here
        /// when chips or Ids are next built from it.
        /// </summary>
        private async void SelectProductsClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new PremiumProductListPage(products));
        }

        /// <summary>
        /// Checks run in order: email format first, then product selection; a failing check shows
        /// an alert and returns before any request is made.
        /// </summary>
        private async void RequestForClicked(object sender, EventArgs e)
        {
            if (!EmailValidator.IsValidEmail(EmailEntry.Text))
            {
                await ShowAlert.DisplayAlert(AppResources.EmailFormatError, AppResources.PleaseCheckThatYouHaveEnteredTheCorrectEmailAddress, "OK", false);
                return;
            }
            // Null entry texts are replaced with empty strings so the request fields carry ""
            // rather than null.
            if(PhoneEntry.Text == null)
            {
                PhoneEntry.Text = "";
            }
            if (NameEntry.Text == null)
            {
                NameEntry.Text = "";
            }
            if (CompanyNameEntry.Text == null)
            {
                CompanyNameEntry.Text = "";
            }

            // Collects Id values in list order; for example, selecting the first and third
            // products yields a two-element list.
            var selectedProducts = new List<String>();
            foreach(var product in products)
            {
                if(product.Selected)
                {
                    selectedProducts.Add(product.Id);
                }
            }
            if (selectedProducts.Count == 0)
            {
                ShowAlert.DisplayAlert(AppResources.PremiumSubscriptionCapital, AppResources.SelectAtLeastOneProduct, "OK", false);
                return;
            }
            // The request runs on a thread-pool task, so every UI alert inside is marshalled back
            // with Device.BeginInvokeOnMainThread.
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    var response = await _dependencyContainer.Client.RequestingOffer(new RequestingOfferRequest()
                    {
                        email = EmailEntry.Text,
                        phone = PhoneEntry.Text,
                        username = App.CurrentUser.Username,
                        contactname = NameEntry.Text,
                        headquarters = App.CurrentUser.Headquarters,
                        firmname = CompanyNameEntry.Text,
                        comment = "",
                        products = selectedProducts
                    });
                    // On success, only a confirmation alert is shown; the form is not cleared and
                    // the page stays open.
                    if (response.WasSuccessful)
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await ShowAlert.DisplayAlert("", AppResources.RequestingOfferConfirmationText, "OK", false);
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                // Falls back to the generic communication error unless the
                                // response body carries its own error text, which then replaces
                                // it.
                                var errorText = AppResources.ErrorDuringServerCommunication;
                                if (response.Response != null && response.Response.error != null)
                                {
                                    errorText = response.Response.error;
                                }
                                ShowAlert.DisplayAlert(AppResources.PremiumSubscriptionCapital, errorText, "OK", false);
                            }
                            catch (Exception ex)
                            {
                                // Failures while showing the alert are logged with the method name
                                // as a tag rather than thrown.
                                _dependencyContainer.LoggerClass.LogError(ex.Message, "RequestForClicked");
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the request, including a failed client call, are logged
                    // instead of reaching the caller.
                    _dependencyContainer.LoggerClass.LogError(ex.Message, "RequestForClicked");
                }
            });
        }

        /// <summary>
        /// Each entry's focus handlers tint its container with the app's HeaderBackgroundColor
        /// resource and reset it to transparent on unfocus; the cast requires that resource to be a
        /// Color.
        /// </summary>
        private void Email_OnFocused(object sender, FocusEventArgs e)
        {
            EmailInputLayout.ContainerBackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"];
        }
        private void Email_UnFocused(object sender, FocusEventArgs e)
        {
            EmailInputLayout.ContainerBackgroundColor = Color.Transparent;
        }
        private void Phone_OnFocused(object sender, FocusEventArgs e)
        {
            PhoneInputLayout.ContainerBackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"];
        }
        private void Phone_UnFocused(object sender, FocusEventArgs e)
        {
            PhoneInputLayout.ContainerBackgroundColor = Color.Transparent;
        }
        private void Name_OnFocused(object sender, FocusEventArgs e)
        {
            NameInputLayout.ContainerBackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"];
        }
        private void Name_UnFocused(object sender, FocusEventArgs e)
        {
            NameInputLayout.ContainerBackgroundColor = Color.Transparent;
        }
        private void CompanyName_OnFocused(object sender, FocusEventArgs e)
        {
            CompanyNameInputLayout.ContainerBackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"];
        }
        private void CompanyName_UnFocused(object sender, FocusEventArgs e)
        {
            CompanyNameInputLayout.ContainerBackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// Opens the login page with the shared container and fixed flag arguments.
        /// </summary>
        private void LoginClicked(object sender, EventArgs e)
        {
            this.Navigation.PushAsync(new LoginPage(_dependencyContainer, false, false, null, false));
        }

        /// <summary>
        /// Opens the site in the external browser; if the call throws, an alert reports that the
        /// page cannot be opened.
        /// </summary>
        private void WebClicked(object sender, EventArgs e)
        {
            try
            {
                Browser.OpenAsync(new Uri("https://www.companydata.example"), BrowserLaunchMode.External);
            }
            catch (Exception)
            {
                ShowAlert.DisplayAlert("", AppResources.CannotOpenWebPage, "OK", false);
            }
            
        }
    }
}
