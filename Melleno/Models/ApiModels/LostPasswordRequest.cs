/*
 * Keyed only by email, with deviceid and the same client-description strings as the other
 * requests.
 */
namespace Melleno.Models.ApiModels
{
    public class LostPasswordRequest
    {
        public string email { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
        public string deviceid { get; set; }
    }
}
