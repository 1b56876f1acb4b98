/*
 * Identifies a file by productId and file_index plus username and usertype. file_index is a
 * string, like PurchasedProductFile.file_index, so that value fits here unchanged.
 */
namespace Melleno.Models.ApiModels
{
    public class GetPurchasedDocumentRequest
    {
        public string username { get; set; }
        public int usertype { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
        public string productId { get; set; }
        public string file_index { get; set; }
    }
}
