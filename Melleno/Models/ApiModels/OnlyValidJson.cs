/*
 * valid is a plain bool, so a missing key reads as false.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class OnlyValidJson
    {
        public string text { get; set; }
        public bool valid { get; set; }
    }
}
