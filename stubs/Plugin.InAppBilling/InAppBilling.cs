// Stand-in for the Plugin.InAppBilling package (the phone's app store), holding only the members
// Melleno calls (Logic/Helpers/InAppHelper.cs, Pages/Company/AvailableInAppProductsForCompanyPage).
// There is no app store on this machine: the store knows no products, holds no purchases, and a
// purchase does not go through (PurchaseAsync answers null, which InAppHelper reports as
// PurchaseFailed). Only a test's own call may change that, through
// InAppBillingImplementation.ProductPrices and InAppBillingImplementation.AllowNextPurchase;
// nothing in the app calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.InAppBilling
{
    public enum ItemType
    {
        InAppPurchaseConsumable
    }

    public enum PurchaseState
    {
        Purchased,
        Deferred
    }

    public enum PurchaseError
    {
        AppStoreUnavailable,
        BillingUnavailable,
        PaymentInvalid,
        PaymentNotAllowed
    }

    public class InAppBillingProduct
    {
        public string ProductId { get; set; }
        public string LocalizedPrice { get; set; }
    }

    public class InAppBillingPurchase
    {
        public string ProductId { get; set; }
        public string TransactionIdentifier { get; set; }
        public PurchaseState State { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(PurchaseError error)
            : base(error.ToString())
        {
            PurchaseError = error;
        }

        public PurchaseError PurchaseError { get; }
    }

    public interface IInAppBilling
    {
        Task<bool> ConnectAsync();
        Task DisconnectAsync();
        Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, string[] productIds);
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType);
        Task<bool> ConsumePurchaseAsync(string productId, string transactionIdentifier);
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
    }

    public static class CrossInAppBilling
    {
        public static IInAppBilling Current { get; } = new InAppBillingImplementation();
    }

    public class InAppBillingImplementation : IInAppBilling
    {
        /// <summary>
        /// The store's catalogue: product id to its localized price. Empty unless a test's own call
        /// fills it.
        /// </summary>
        public static readonly Dictionary<string, string> ProductPrices = new Dictionary<string, string>();

        private static readonly object gate = new object();
        // Bought and not yet consumed.
        private static readonly List<InAppBillingPurchase> purchases = new List<InAppBillingPurchase>();
        private static PurchaseState? nextPurchase;

        /// <summary>
        /// For a test's own call only: the next purchase goes through with the given state.
        /// </summary>
        public static void AllowNextPurchase(PurchaseState state = PurchaseState.Purchased)
        {
            lock (gate)
            {
                nextPurchase = state;
            }
        }

        public Task<bool> ConnectAsync()
        {
            return Task.FromResult(true);
        }

        public Task DisconnectAsync()
        {
            return Task.CompletedTask;
        }

        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, string[] productIds)
        {
            lock (gate)
            {
                IEnumerable<InAppBillingProduct> products = productIds
                    .Where(id => id != null && ProductPrices.ContainsKey(id))
                    .Select(id => new InAppBillingProduct { ProductId = id, LocalizedPrice = ProductPrices[id] })
                    .ToList();
                return Task.FromResult(products);
            }
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType)
        {
            lock (gate)
            {
                if (nextPurchase == null)
                {
                    return Task.FromResult<InAppBillingPurchase>(null);
                }
                var purchase = new InAppBillingPurchase
                {
                    ProductId = productId,
                    TransactionIdentifier = Guid.NewGuid().ToString("N"),
                    State = nextPurchase.Value
                };
                nextPurchase = null;
                purchases.Add(purchase);
                return Task.FromResult(purchase);
            }
        }

        public Task<bool> ConsumePurchaseAsync(string productId, string transactionIdentifier)
        {
            lock (gate)
            {
                var purchase = purchases.FirstOrDefault(p => p.ProductId == productId
                    && p.TransactionIdentifier == transactionIdentifier
                    && p.State == PurchaseState.Purchased);
                if (purchase == null)
                {
                    return Task.FromResult(false);
                }
                purchases.Remove(purchase);
                return Task.FromResult(true);
            }
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            lock (gate)
            {
                IEnumerable<InAppBillingPurchase> list = purchases.ToList();
                return Task.FromResult(list);
            }
        }
    }
}
