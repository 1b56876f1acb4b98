/*
 * Its members match AddToFavouritesRequest one for one, so both serialize to the same JSON keys
 * and only the type tells them apart.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class DeleteFromFavouritesRequest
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
