/*
 * Shows the current user's purchased in-app products and keeps the list current by polling the
 * server every three seconds while the page is visible. OnAppearing raises pageIsShowed and starts
 * a background loop; OnDisappearing lowers it so the loop stops at its next check. Each pass calls
 * InAppHelper.TryConsume, fetches purchases for the saved username, and then either fills the list
 * the first time or merges new and finished purchases into it. Open and share taps on a finished
 * product hand a single file to PurchasedDocumentHelper, or push InAppProductFileListPage when the
 * product has several files.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Resx;
using Syncfusion.XForms.TextInputLayout;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvailableInAppProductsForUserPage : ContentPage
    {
        /// <summary>
        /// Passed on to the API client, the helpers and the file list page.
        /// </summary>
        private DependencyContainer _dependencyContainer;
        /// <summary>
        /// Kept as one instance and edited in place, so after it becomes listView's ItemsSource
        /// later inserts and field updates reach the same bound collection.
        /// </summary>
        private ObservableCollection<PurchasedProduct> listitems = new ObservableCollection<PurchasedProduct>();
        /// <summary>
        /// Loop condition for the polling task; true from OnAppearing until OnDisappearing.
        /// </summary>
        private bool pageIsShowed;
        private ApiResponse<GetPurchasedProductsResponse> purchasedProducts;
        private bool pageLoaded;

        public AvailableInAppProductsForUserPage(DependencyContainer dependencyContainer)
        {
            _dependencyContainer = dependencyContainer;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            pageIsShowed = true;
            pageLoaded = true;
            LoadContent();
        }

        protected override void OnDisappearing()
        {
            pageIsShowed = false;
        }

        private void LoadContent()
        {
            // The lambda is async, so StartNew's task completes at the lambda's first await;
            // nothing awaits or keeps the loop, and only pageIsShowed or the break below ends it.
            Task.Factory.StartNew(async () =>
            {
                while (pageIsShowed)
                {
                    try
                    {
                        await InAppHelper.TryConsume("", _dependencyContainer);

                        // Falls back to an empty username when the preference has never been
                        // saved.
                        var username = Preferences.Get("LastUsedUserName", "");

                        purchasedProducts = await _dependencyContainer.Client.GetPurchasedProductsByUser(new GetPurchasedProductsRequest
                        {
                            companyId = "",
                            username = username,
                            usertype = App.CurrentUser.LightUserType
                        });

                        // When any part of the response is null, the pass does nothing and the
                        // loop waits and tries again.
                        if (purchasedProducts != null && purchasedProducts.Response != null && purchasedProducts.Response.list != null)
                        {
                            // An invalid server answer ends polling for good through break, not
                            // just for this pass.
                            if (!ValidResponseChecker.Check(purchasedProducts.Response.valid, purchasedProducts.Response.text, ActivityIndicator))
                                break;

                            // listView stays hidden until the first successful pass, so its
                            // visibility marks whether the initial fill has happened.
                            if (!listView.IsVisible)
                            {
                                foreach (var item in purchasedProducts.Response.list)
                                {
                                    listitems.Add(item);
                                }

                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    try
                                    {
                                        ActivityIndicator.IsRunning = false;
                                        ActivityIndicator.IsVisible = false;

                                        // With no purchases, InfoText is still shown but keeps its
                                        // existing text.
                                        if (listitems.Count > 0)
                                            InfoText.Text = AppResources.TheProductsCanBeSeenForXDaysBrackets;

                                        InfoText.IsVisible = true;

                                        listView.ItemsSource = listitems;
                                        listView.IsVisible = true;
                                    }
                                    catch (Exception) { }
                                });
                            }
                            else
                            {
                                // Merges by purchaseid. Unknown items go to the top one at a time,
                                // so if the list holds A, B and the server returns new C then D,
                                // the result is D, C, A, B. Items missing from the response are
                                // never removed.
                                foreach (var item in purchasedProducts.Response.list)
                                {
                                    var old = listitems.FirstOrDefault(x => x.purchaseid == item.purchaseid);

                                    if (old == null)
                                    {
                                        listitems.Insert(0, item);
                                    }
                                    else if (old != null && old.status != null && old.status == "pending" && item.status != null && item.status == "done")
                                    {
                                        old.status = item.status;
                                        old.productlist = item.productlist;
                                        old.productdisplaysize = item.productdisplaysize;
                                        old.productsize = item.productsize;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception) { }

                    // The pause also follows failed passes, and pageIsShowed is checked only at
                    // the loop top, so one more pass can run after the page disappears.
                    await Task.Delay(3000);
                }
            });
        }

        private void SearchButtonClicked(object sender, EventArgs e)
        {
            DefaultHeaderLayout.IsVisible = false;
            SearchLayout.IsVisible = true;
            SearchEntry.Focus();
        }

        private void Cancel(object sender, EventArgs e)
        {
            SearchLayout.IsVisible = false;
            DefaultHeaderLayout.IsVisible = true;
        }

        private async void SearchEntry_OnCompleted(object sender, EventArgs e)
        {
            // Hands the typed text to the shared company search with this page as context.
            await SearchCompany.QuickSearch(_dependencyContainer, Navigation, this, SearchEntry.Text, true);
        }

        private void OpenProduct(object sender, EventArgs e)
        {
            try
            {
                // The row's button carries its PurchasedProduct as BindingContext; a failed cast
                // or any error inside is swallowed.
                var item = (sender as Button).BindingContext as PurchasedProduct;

                OpenLogic(item);

            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Acts only when valid is true and status is "done". One file opens directly; more than
        /// one opens the file list page; a null or empty list does nothing.
        /// </summary>
        private async void OpenLogic(PurchasedProduct product)
        {

            if (product.valid.HasValue)
            {
                if (product.valid.Value && product.status == "done")
                {
                    if (product.productlist != null && product.productlist.Count == 1)
                    {
                        var f = product.productlist[0];

                        // Open is not awaited inside the lambda, so this await ends once Open has
                        // been called, not when the document is open.
                        await Task.Factory.StartNew(async () =>
                        {
                            PurchasedDocumentHelper.Open(f.filename, f.extension, _dependencyContainer, product.purchaseid, f.file_index, this);
                        });
                    }
                    else if (product.productlist != null && product.productlist.Count > 1)
                    {
                        await Navigation.PushAsync(new InAppProductFileListPage(_dependencyContainer, product.productlist, product.purchaseid));
                    }

                }
            }
        }

        private void ShareButtonClicked(object sender, EventArgs e)
        {
            try
            {
                // Here the sender is a Label, unlike OpenProduct's Button.
                var item = (sender as Label).BindingContext as PurchasedProduct;

                ShareLogic(item);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Same branching as OpenLogic, but a single file is shared instead of opened.
        /// </summary>
        private async void ShareLogic(PurchasedProduct product)
        {
            if (product.valid.HasValue)
            {
                if (product.valid.Value && product.status == "done")
                {
                    if (product.productlist != null && product.productlist.Count == 1)
                    {
                        var f = product.productlist[0];

                        await Task.Factory.StartNew(async () =>
                        {
                            PurchasedDocumentHelper.ShareDocument(f.filename, f.extension, _dependencyContainer, product.purchaseid, f.file_index, this);
                        });
                    }
                    else if (product.productlist != null && product.productlist.Count > 1)
                    {
                        await Navigation.PushAsync(new InAppProductFileListPage(_dependencyContainer, product.productlist, product.purchaseid));
                    }

                }
            }
        }
    }
}
