namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Identifies a company, a user and a store, together with the same client and device
    /// descriptor strings the other requests carry.
    /// </summary>
    public class PurchaseProductRequest
    {
        public string companyId { get; set; }
        public string username { get; set; }            
        /// <summary>
        /// Non-nullable, so an unset usertype holds 0 rather than null.
        /// </summary>
        public int usertype { get; set; }
        public string storeid { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
        public string deviceid { get; set; }
    }
}
