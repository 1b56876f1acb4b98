/*
 * Four text fields. None is parsed on read, so their formatting is exactly what arrives.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class KozbeszerzesiPalyazat
    {
        public string kozertszam { get; set; }
        public string kozzetetel { get; set; }
        public string targy { get; set; }
        public string osszeg { get; set; }
    }
}
