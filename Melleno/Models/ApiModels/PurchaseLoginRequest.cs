/*
 * Carries login credentials, an integer type and client descriptor strings as settable properties,
 * with no logic or validation of its own.
 */
namespace Melleno.Models.ApiModels
{
    public class PurchaseLoginRequest
    {
        public string email { get; set; }
        public string password { get; set; }
        /// <summary>
        /// A non-nullable int, so an unset type holds 0 rather than null.
        /// </summary>
        public int type { get; set; }

        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
    }
}
