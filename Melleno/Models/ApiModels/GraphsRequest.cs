/*
 * Request for a cid with a GraphType plus the shared client fields. By default, Newtonsoft.Json
 * writes the enum as its number unless a converter is configured.
 */
namespace Melleno.Models.ApiModels
{
    public class GraphsRequest
    {
        public string cid { get; set; }
        public GraphType type { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
    }
}
