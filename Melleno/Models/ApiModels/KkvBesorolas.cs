/*
 * A text value with a nullable valid flag, which is null when absent.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class KkvBesorolas
    {
        public string text { get; set; }
        public bool? valid { get; set; }
    }
}
