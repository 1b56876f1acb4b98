/*
 * Wraps consumable in-app purchases through the InAppBilling plugin: listing products, buying one
 * for a company id, and finishing purchases left unconsumed. PurchaseItem saves the company id in
 * Preferences under the product id, and TryConsume reads it back to learn which company a
 * recovered purchase belongs to. Each public method connects to the billing service itself and
 * disconnects in finally, early returns included.
 */
using Melleno.Models.ApiModels;
using Plugin.InAppBilling;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Melleno.Logic.Helpers
{
    public class InAppHelper
    {
        /// <summary>
        /// Returns null when the service cannot connect or any exception occurs, otherwise the
        /// product info for the given ids.
        /// </summary>
        public static async Task<IEnumerable<InAppBillingProduct>> GetProducts(string[] productIds)
        {
            IEnumerable<InAppBillingProduct> items = null;
            var billing = CrossInAppBilling.Current;
            try
            {
                var connected = await billing.ConnectAsync();
                if (!connected)
                {
                    return items;
                }
                items = await billing.GetProductInfoAsync(ItemType.InAppPurchaseConsumable, productIds);
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
            }
            catch (Exception ex)
            {
            }
            finally
            {
                await billing.DisconnectAsync();
            }

            return items;
        }

        /// <summary>
        /// Returns true for a purchase reported as Purchased and then consumed (on iOS, only
        /// purchased), or for a cancelled request recovered through TryConsume. Null, deferred and
        /// other purchases show an alert and return false.
        /// </summary>
        public static async Task<bool> PurchaseItem(string productId, string cid, DependencyContainer dependencyContainer)
        {
            bool result = false;
            var billing = CrossInAppBilling.Current;
            string purchaseError = string.Empty;
            try
            {
                var connected = await billing.ConnectAsync();
                if (!connected)
                {
                    return false;
                }
                InAppBillingPurchase purchase = await billing.PurchaseAsync(productId, ItemType.InAppPurchaseConsumable);
                // Saved before the state is checked, so the product-to-company link exists even if
                // the purchase completes later; each new purchase of the product overwrites the
                // earlier company id.
                Preferences.Set(productId, cid);
                if (purchase == null)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ShowAlert.DisplayAlert("", Resx.AppResources.PurchaseFailed, "OK", false);
                    });
                }
                else if (purchase.State == PurchaseState.Purchased)
                {
                    // On iOS the purchase is not consumed here and true is returned at once; the
                    // finally block still disconnects.
                    if (Device.RuntimePlatform == "iOS")
                    {
                        return true;
                    }
                    else
                    {
                        // On other platforms success also requires consumption, so a purchase that
                        // cannot be consumed returns false.
                        var purchaseResult = await CrossInAppBilling.Current.ConsumePurchaseAsync(purchase.ProductId, purchase.TransactionIdentifier);
                        if (purchaseResult)
                        {
                            result = true;
                        }
                    }
                }
                else if (purchase.State == PurchaseState.Deferred)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ShowAlert.DisplayAlert("", Resx.AppResources.FinishPaymentAlert, "OK", false);
                    });
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ShowAlert.DisplayAlert("", Resx.AppResources.PurchaseFailed, "OK", false);
                    });
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                switch (purchaseEx.PurchaseError)
                {
                    case PurchaseError.AppStoreUnavailable:
                        purchaseError = "Currently the app store seems to be unavailable. Try again later.";
                        break;
                    case PurchaseError.BillingUnavailable:
                        purchaseError = "Billing seems to be unavailable, please try again later.";
                        break;
                    case PurchaseError.PaymentInvalid:
                        purchaseError = "Payment seems to be invalid, please try again.";
                        break;
                    case PurchaseError.PaymentNotAllowed:
                        purchaseError = "Payment does not seem to be enabled/allowed, please try again.";
                        break;

                }
            }
            catch (System.Threading.Tasks.TaskCanceledException exc)
            {
                // A cancelled task can still hide a completed purchase. After saving the company
                // id and waiting two seconds, TryConsume with an empty product id scans all owned
                // purchases, and any non-empty company id it returns counts as success.
                Preferences.Set(productId, cid);
                await System.Threading.Tasks.Task.Delay(2000);
                var lastCid = await TryConsume("", dependencyContainer);

                if (lastCid != "")
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                await billing.DisconnectAsync();
            }


            return result;
        }

        /// <summary>
        /// Finds an owned consumable in Purchased state: the given product, or any product when
        /// productId is empty. Returns the company id saved for it, or "" when none is found, the
        /// connection fails or an error occurs.
        /// </summary>
        public static async Task<string> TryConsume(string productId, DependencyContainer _dependencyContainer)
        {
            var billing = CrossInAppBilling.Current;
            try
            {
                var connected = await billing.ConnectAsync();
                if (!connected)
                {
                    return "";
                }

                var purchases = await billing.GetPurchasesAsync(ItemType.InAppPurchaseConsumable);

                if (purchases != null)
                {
                    foreach (var purchase in purchases)
                    {
                        if (productId == "" || purchase.ProductId == productId)
                        {
                            switch (purchase.State)
                            {
                                case PurchaseState.Purchased:
                                    // Empty if PurchaseItem never saved a company id for this
                                    // product, which callers treat as failure.
                                    var LastCidForThisProductId = Preferences.Get(purchase.ProductId, "");
                                    if (Device.RuntimePlatform == "iOS")
                                    {
                                        return LastCidForThisProductId;
                                    }
                                    else
                                    {
                                        // A failed consume only leaves the switch, so the loop
                                        // moves on; e.g. with A (consume fails) then B (consumes),
                                        // B's company id is returned.
                                        var consumeResult = await CrossInAppBilling.Current.ConsumePurchaseAsync(purchase.ProductId, purchase.TransactionIdentifier);

                                        if (consumeResult)
                                        {
                                            // Only the any-product scan reports the purchase to
                                            // the server here; a call for a specific product id
                                            // just consumes and returns the company id.
                                            if (productId == "")
                                            {
                                                await GalralorPurchase(purchase.ProductId, LastCidForThisProductId, _dependencyContainer);
                                                return LastCidForThisProductId;
                                            }
                                            return LastCidForThisProductId;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }


            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
            }
            catch (Exception ex)
            {
            }
            finally
            {
                await billing.DisconnectAsync();
            }
            return "";
        }

        /// <summary>
        /// Registers a store purchase with the backend for the given company, sending the last used
        /// user name (empty if none), the current user's LightUserType and the store product id.
        /// ValidResponseChecker runs only when the call and its response both report success.
        /// </summary>
        private static async Task GalralorPurchase(string _storeId, string cid, DependencyContainer _dependencyContainer)
        {

            var lastUserName = Preferences.Get("LastUsedUserName", "");
            var galralorResult = await _dependencyContainer.Client.PurchaseProduct(new PurchaseProductRequest()
            {
                companyId = cid,
                username = lastUserName,
                usertype = App.CurrentUser.LightUserType,
                storeid = _storeId
            });
            if (galralorResult != null && galralorResult.WasSuccessful && galralorResult.Response.success == true)
            {
                ValidResponseChecker.Check(galralorResult.Response.valid, galralorResult.Response.text);
            }
        }
    }
}
