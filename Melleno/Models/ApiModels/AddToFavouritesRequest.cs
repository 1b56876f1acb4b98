/*
 * Request body carrying a CID together with the source, version, os and screen-resolution strings
 * that most request models here repeat, plus a deviceid.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class AddToFavouritesRequest
    {
        public string CID { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
        public string deviceid { get; set; }
    }
}
