/*
 * Pairs an email with an otp string, plus source, version, OS, screen and device descriptor
 * strings. All are plain settable properties.
 */
namespace Melleno.Models.ApiModels
{
    public class PurchaseRegisterOtpPasswordRequest
    {
        public string email { get; set; }
        public string otp { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
        public string deviceid { get; set; }
    }
}
