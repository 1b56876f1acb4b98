using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Pairs a megye string with two string-to-string dictionaries, megyei and orszagos.
    /// </summary>
    public class Reszesedes
    {
        public string megye { get; set; }
        public Dictionary<string, string> megyei { get; set; }
        public Dictionary<string, string> orszagos { get; set; }
    }
}
