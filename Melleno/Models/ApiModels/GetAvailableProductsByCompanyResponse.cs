/*
 * Adds a list of StoreProduct items to BaseResponse. The list is null when the key is absent.
 */
using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    public class GetAvailableProductsByCompanyResponse : BaseResponse
    {
       public  List<StoreProduct> list { get; set; }
    }
}
