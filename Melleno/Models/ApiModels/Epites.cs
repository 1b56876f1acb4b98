/*
 * An optional int, a list of szerepkorok strings and a url. Absent values deserialize to null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Epites
    {
        public int? projektszam { get; set; }
        public List<string> szerepkorok { get; set; }
        public string url { get; set; }
    }
}
