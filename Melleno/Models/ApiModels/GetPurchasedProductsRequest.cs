/*
 * Same user fields as GetPurchasedDocumentRequest, but scoped by companyId instead of a product.
 * usertype is a plain int, so an unset value goes out as 0.
 */
namespace Melleno.Models.ApiModels
{
    public class GetPurchasedProductsRequest 
    {
        public string companyId { get; set; }
        public string username { get; set; }
        public int usertype { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
    }
}
