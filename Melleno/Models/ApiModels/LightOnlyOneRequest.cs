/*
 * Unlike LightRequest, it carries only version, deviceid and the shared client-description fields,
 * with no search criteria or paging.
 */
namespace Melleno.Models.ApiModels
{
    public class LightOnlyOneRequest
            {
        public string version { get; set; }
        public string deviceid { get; set; }
        public string source { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
    }
}
