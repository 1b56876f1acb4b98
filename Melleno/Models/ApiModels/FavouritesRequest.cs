/*
 * Like AddToFavouritesRequest but keyed by ID instead of CID and without deviceid, so its JSON
 * carries a different key name.
 */
namespace Melleno.Models.ApiModels
{
    public class FavouritesRequest
    {
        public string ID { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
    }
}
