/*
 * Shows a company's in-app products and, for a logged-in user, what they have already bought from
 * that company. The product list passed to the constructor gets localized store prices on a
 * background task and is bound to AvailableProductList each time the page appears. The purchased
 * products are then fetched from the API and bound to PurchaseProductList. Buying asks for
 * confirmation through ShowAlert and polls its shared Answer. It then consumes a pending purchase
 * or makes a new store purchase through InAppHelper, and registers the result with the server in
 * GalralorPurchase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melleno.Logic.Helpers;
using Melleno.Models;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ListaElem = Melleno.Models.ApiModels.ListaElem;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvailableInAppProductsForCompanyPage : ContentPage
    {
        DependencyContainer _dependencyContainer;

        private CompanyListModel Company;
        string Id = "";

        /// <summary>
        /// LoadContent overwrites the price of matched items in Response.list in place, so the list
        /// it binds shows the localized prices.
        /// </summary>
        private ApiResponse<GetAvailableProductsByCompanyResponse> AvailableInAppProducts;
        private bool pageLoaded = false;

        /// <summary>
        /// Starts true and becomes false as soon as one listed store id matches a product returned
        /// by the store.
        /// </summary>
        private bool _PurchaseTestWithoutStore = true;

        public AvailableInAppProductsForCompanyPage(DependencyContainer dependencyContainer, ListaElem company, ApiResponse<GetAvailableProductsByCompanyResponse> availableInAppProducts)
        {
            _dependencyContainer = dependencyContainer;
            AvailableInAppProducts = availableInAppProducts;

            InitializeComponent();

            // Wraps the raw list element in the view model the header binds to; the
            // purchased-products request and the store purchase later read the company id from
            // Company.CompanyObject.CID.
            Company = new CompanyListModel(company);
            HeaderCompanyInfo.BindingContext = Company;

            RegisterMessages();
        }

        protected override void OnAppearing()
        {
            pageLoaded = true;
                        
            // Runs on every appearance, so returning to this page queries the store prices and
            // purchased products again.
            LoadContent();
        }

        private void LoadContent()
        {
            // The work runs on a worker task that is not awaited, so OnAppearing returns at once;
            // each UI change inside is sent back with Device.BeginInvokeOnMainThread.
            Task.Factory.StartNew(async () => {

                try
                {
                    // load store data
                    var inappIds = new List<string>();
                    foreach (StoreProduct prod in AvailableInAppProducts.Response.list)
                    {
                        inappIds.Add(prod.storeid);
                    }
                    // Example: with store ids "a" and "b" and a store that returns only "b", item
                    // "b" takes the store's localized price, "a" keeps its API price, and the test
                    // flag becomes false.
                    var storeProducts = await InAppHelper.GetProducts(inappIds.ToArray());
                    foreach (StoreProduct prod in AvailableInAppProducts.Response.list)
                        foreach (Plugin.InAppBilling.InAppBillingProduct storeProduct in storeProducts)
                        {
                            if (prod.storeid.Equals(storeProduct.ProductId))
                            {
                                prod.price = storeProduct.LocalizedPrice;
                                _PurchaseTestWithoutStore = false;
                                break;
                            }
                        }
                }
                catch (Exception exc)
                {
                    // when Id not a product
                }

                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // This runs even when the store query threw, in which case the items show
                        // the prices they came with.
                        BindableLayout.SetItemsSource(AvailableProductList, AvailableInAppProducts.Response.list);
                    }
                    catch (Exception exc)
                    {
                    }
                });

                // load user data
                try
                {
                    // Only a logged-in user gets the purchased section; otherwise the spinner and
                    // the purchased heading are hidden.
                    if (LoginHelper.CheckForInAppLoginStatus())
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            ActivityIndicator.IsRunning = true;
                            ActivityIndicator.IsVisible = true;
                        });

                        // Einloggdaten ermitteln
                        string lastUsedUsername = Preferences.Get("LastUsedUserName", "");

                        // The user is identified by the last username stored in Preferences and
                        // the current user's type.
                        var purchasedProducts = await _dependencyContainer.Client.GetPurchasedProductsByCompany(new GetPurchasedProductsRequest()
                        {
                            companyId = this.Company.CompanyObject.CID,
                            username = lastUsedUsername,
                            usertype = App.CurrentUser.LightUserType
                        });

                        if (purchasedProducts != null && purchasedProducts.Response != null && purchasedProducts.Response.list != null)
                        {
                            // Check receives the ActivityIndicator; when it returns false the
                            // method stops before the main-thread block below.
                            if (!ValidResponseChecker.Check(purchasedProducts.Response.valid, purchasedProducts.Response.text, ActivityIndicator))
                                return;

                            Device.BeginInvokeOnMainThread(() =>
                            {
                                ActivityIndicator.IsRunning = false;
                                ActivityIndicator.IsVisible = false;
                                // InfoText always becomes visible, but its text is replaced only
                                // when at least one product has been bought; otherwise it keeps
                                // the text it already had.
                                if (purchasedProducts.Response.list.Count > 0)
                                    InfoText.Text = AppResources.TheProductsCanBeSeenForXDaysBrackets;
                                InfoText.IsVisible = true;
                                PurchasedInAppCompanyDataLabel.IsVisible = true;

                                BindableLayout.SetItemsSource(PurchaseProductList, purchasedProducts.Response.list);
                            });
                        }
                        else
                        {
                            // A null response or list still reveals the info text and purchased
                            // heading, but no list is bound.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                ActivityIndicator.IsRunning = false;
                                ActivityIndicator.IsVisible = false;
                                InfoText.IsVisible = true;
                                PurchasedInAppCompanyDataLabel.IsVisible = true;
                            });
                        }
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            ActivityIndicator.IsRunning = false;
                            ActivityIndicator.IsVisible = false;
                            PurchasedInAppCompanyDataLabel.IsVisible = false;
                        });
                    }
                }
                catch (Exception e2)
                {

                }
            });

        }

        private void RegisterMessages()
        {

        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

        }

        void SearchButtonClicked(System.Object sender, System.EventArgs e)
        {
            // Swaps the default header for the search bar and focuses the entry so typing can
            // start at once.
            DefaultHeaderLayout.IsVisible = false;
            SearchLayout.IsVisible = true;
            SearchEntry.Focus();
        }

        void Cancel(System.Object sender, System.EventArgs e)
        {
            SearchLayout.IsVisible = false;
            DefaultHeaderLayout.IsVisible = true;
        }

        async void SearchEntry_OnCompleted(object sender, EventArgs e)
        {

            // Starts the quick company search with the entry's current text, passing this page and
            // its navigation stack.
            await SearchCompany.QuickSearch(_dependencyContainer, Navigation, this, SearchEntry.Text, true);

        }

        void ShowAvailableInAppProductsForUser(System.Object sender, System.EventArgs e)
        {
            // The user products page is handed to the login check overload that takes a page,
            // instead of being pushed directly.
            LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, new AvailableInAppProductsForUserPage(_dependencyContainer));
        }

        async void BuyProduct(System.Object sender, System.EventArgs e)
        {
            // A user who is not logged in never reaches the confirmation dialog.
            if (!await LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation))
                return;

            Button btn = sender as Button;
            StoreProduct product = btn.BindingContext as StoreProduct;

            // No is passed as the cancel answer and Yes as the accept answer, so an Answer of true
            // means Yes.
            ShowAlert.DisplayQuestion("", AppResources.WouldYouLikeToBuyTheFollowingProduct+"?", AppResources.No, AppResources.Yes, product.productname);
            await Task.Factory.StartNew(async () => {
                // ShowAlert.Answer is shared state set by the dialog; this loop checks it every
                // 250 ms until it has a value.
                while (!ShowAlert.Answer.HasValue) // wait for answer
                {
                    await Task.Delay(250);
                }

                if (ShowAlert.Answer.Value) // Yes
                {
                    // A non-empty string from TryConsume is passed to GalralorPurchase in the
                    // company id position in place of the current company's CID.
                    var purchased = await InAppHelper.TryConsume(product.storeid, _dependencyContainer);
                    if (purchased != "") {
                        await GalralorPurchase(product.storeid, purchased); }
                    else {
                        var bl = await InAppHelper.PurchaseItem(product.storeid, Company.CompanyObject.CID, _dependencyContainer);
                        // When PurchaseItem returns false, the method stops here and the server is
                        // not called.
                        if(!bl) return;

                        await GalralorPurchase(product.storeid, Company.CompanyObject.CID); }
                }
            });
        }

        async void OpenProduct(System.Object sender, System.EventArgs e)
        {
            Button btn = sender as Button;
            PurchasedProduct product = btn.BindingContext as PurchasedProduct;
            // A file opens only when valid is true and status is "done"; a null valid, any other
            // status, or an empty or null file list does nothing.
            if (product.valid != null)
            {
                if (product.valid.Value == true && product.status == "done")
                {
                    if (product.productlist != null && product.productlist.Count == 1)
                    {
                        PurchasedProductFile file = product.productlist[0];

                            // The outer await waits only until the worker task has started the
                            // lambda, not until the document has opened.
                            await Task.Factory.StartNew(async () =>
                            {
                                PurchasedDocumentHelper.Open(file.filename, file.extension, _dependencyContainer, product.purchaseid, file.file_index, this);
                            });
                        
                    }
                    else if (product.productlist != null && product.productlist.Count > 1)
                    {
                        await Navigation.PushAsync(new InAppProductFileListPage(_dependencyContainer, product.productlist, product.purchaseid));
                    }
                }
            }
        }

        async void ProductInfoClicked(System.Object sender, System.EventArgs e)
        {
            // The sender is a Label whose BindingContext is the row's StoreProduct.
            Label btn = sender as Label;
            StoreProduct product = btn.BindingContext as StoreProduct;

            await Navigation.PushAsync(new ProductInformation(_dependencyContainer, product.storeid));
        }

        private async Task GalralorPurchase(String _storeId, String cid)
        {
            string lastUsedUsername = Preferences.Get("LastUsedUserName", "");
            var galralorPurchaseResponse = await _dependencyContainer.Client.PurchaseProduct(new PurchaseProductRequest() { companyId = cid, username = lastUsedUsername, usertype = App.CurrentUser.LightUserType, storeid =_storeId });

            // Success needs both the transport flag and the server's success flag. Only then is
            // the validity check run and the last login date updated before the user's products
            // page opens without animation.
            if (galralorPurchaseResponse != null && galralorPurchaseResponse.WasSuccessful && galralorPurchaseResponse.Response.success)
            {
                if (!ValidResponseChecker.Check(galralorPurchaseResponse.Response.valid, galralorPurchaseResponse.Response.text))
                    return;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    ((App)Xamarin.Forms.Application.Current).UpdateLastLoginDate();
                    await Navigation.PushAsync(new AvailableInAppProductsForUserPage(_dependencyContainer), false);
                });
            }
            // error get data directly
            else if (galralorPurchaseResponse.Response != null && galralorPurchaseResponse.Response.error != null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushAsync(new AvailableInAppProductsForUserPage(_dependencyContainer), false);
                });
            }
            else
            {
                // Any other outcome shows the generic purchase-failed alert.
                Device.BeginInvokeOnMainThread(() =>
                {
                    ShowAlert.DisplayAlert(AppResources.PurchaseFailed, AppResources.ErrorDuringServerCommunication);
                });
            }
        }
    }
}
