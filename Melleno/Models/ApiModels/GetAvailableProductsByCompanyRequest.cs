/*
 * Request body keyed by companyId, followed by the same source, version, os and screen-resolution
 * strings sent by the other requests.
 */
namespace Melleno.Models.ApiModels
{
    public class GetAvailableProductsByCompanyRequest 
    {
        public string companyId { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
    }
}
