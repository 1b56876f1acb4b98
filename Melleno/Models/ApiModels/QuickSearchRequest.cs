/*
 * Describes a search by cegnev, with two boolean filters, optional paging bounds and client
 * descriptors.
 */
namespace Melleno.Models.ApiModels
{
    public class QuickSearchRequest
    {
        public string cegnev { get; set; }
        public bool csaknormalcegek { get; set; }
        public bool megszuntcegekis { get; set; }
        /// <summary>
        /// startindex and maxcount are nullable, so leaving them null can be told apart from asking
        /// for zero.
        /// </summary>
        public int? startindex { get; set; }
        public int? maxcount { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
        public string deviceid { get; set; }
    }
}
