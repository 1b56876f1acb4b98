/*
 * Two nullable ints and a url string. Absent numbers stay null.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Kep
    {
        public int? x { get; set; }
        public int? y { get; set; }
        public string url { get; set; }
    }
}
