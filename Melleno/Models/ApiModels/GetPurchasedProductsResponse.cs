/*
 * Uses ObservableCollection, so bound views are notified when items are later added or removed.
 */
using System.Collections.ObjectModel;

namespace Melleno.Models.ApiModels
{
    public class GetPurchasedProductsResponse : BaseResponse
    {
        public ObservableCollection<PurchasedProduct> list { get; set; }
    }
}
