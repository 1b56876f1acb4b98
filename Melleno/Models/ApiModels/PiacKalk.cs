/*
 * Two string-to-string maps and an int-keyed map of Reszesedes. Each JSON key of evek must parse
 * as an integer.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class PiacKalk
    {
        public Dictionary<string, string> megyek { get; set; }
        public Dictionary<string, string> agazatok { get; set; }
        public Dictionary<int, Reszesedes> evek { get; set; }
    }
}
