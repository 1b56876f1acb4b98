/*
 * Sends email, an otp and the newpassword as plain strings, followed by the shared
 * client-description fields and deviceid.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class PurchaseChangePasswordRequest
    {
        public string email { get; set; }
        public string otp { get; set; }
        public string newpassword { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
        public string deviceid { get; set; }
    }
}
