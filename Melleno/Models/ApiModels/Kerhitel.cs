/*
 * ertek, indok and text as strings, with a nullable valid flag.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Kerhitel
    {
        public string ertek { get; set; }
        public string indok { get; set; }
        public bool? valid { get; set; }
        public string text { get; set; }
    }
}
