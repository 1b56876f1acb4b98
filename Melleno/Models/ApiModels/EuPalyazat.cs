/*
 * Three text fields. osszeg stays a string, so nothing is parsed on read.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class EuPalyazat
    {
        public string tamdont { get; set; }
        public string neve { get; set; }
        public string osszeg { get; set; }
    }
}
