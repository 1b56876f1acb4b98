/*
 * Search request with paging by startindex and maxcount, text criteria regnum, taxnum, name and
 * headquarters, and three boolean filters.
 */
namespace Melleno.Models.ApiModels
{
    public class LightRequest
    {
        public string version { get; set; }
        public string deviceid { get; set; }
        /// <summary>
        /// Both paging values are plain ints, so an unset maxcount goes out as 0 and the three
        /// flags as false.
        /// </summary>
        public int startindex { get; set; }
        public int maxcount { get; set; }
        public string regnum { get; set; }
        public string taxnum { get; set; }
        public string name { get; set; }
        public string headquarters { get; set; }
        public bool onlyvalid { get; set; }
        public bool also_ceased_companies { get; set; }
        public bool all_economic_forms { get; set; }

        public string source { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
    }
}
