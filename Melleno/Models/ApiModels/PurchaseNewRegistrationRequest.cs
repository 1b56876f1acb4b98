/*
 * Holds the same credential, type and client fields as PurchaseLoginRequest, plus a deviceid
 * string. It is a plain property bag with no behaviour or checks.
 */
namespace Melleno.Models.ApiModels
{
    public class PurchaseNewRegistrationRequest
    {
        public string email { get; set; }
        public string password { get; set; }
        public int type { get; set; }

        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
        public string deviceid { get; set; }
    }
}
