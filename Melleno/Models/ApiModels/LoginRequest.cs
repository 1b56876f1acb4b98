/*
 * Login body carrying username and password as plain strings, with the shared client-description
 * fields and no deviceid.
 */
namespace Melleno.Models.ApiModels
{
    public class LoginRequest
    {
        public string username { get; set; }
        public string password { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
    }
}
