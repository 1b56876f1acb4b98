using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// The counters' JSON keys contain hyphens, which a C# identifier cannot, so a JsonProperty
    /// attribute maps each one.
    /// </summary>
    public class PersonListResponse:BaseResponse
    {
        /// <summary>
        /// All four counters are nullable, so a missing key leaves null rather than 0.
        /// </summary>
        [JsonProperty(PropertyName = "Total-Found")]
        public int? total_found { get; set; }
        [JsonProperty(PropertyName = "List-Index")]
        public int? list_index { get; set; }
        [JsonProperty(PropertyName = "List-Count")]
        public int? list_count { get; set; }
        [JsonProperty(PropertyName = "Turnover-Year")]
        public int? turnover_year { get; set; }
        public bool similar { get; set; }
        public List<PersonElement> list { get; set; }
    }
}
