/*
 * Single-record response whose values all arrive as text except Ev, a nullable int that stays null
 * when absent.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class LightOnlyOneResponse : BaseResponse
    {
        public string HosszuNev { get; set; }
        public string RovidNev { get; set; }
        public string Szekhely { get; set; }

        /// <summary>
        /// With no JsonProperty, the serialized key is exactly the property name. Newtonsoft.Json
        /// matches keys case-insensitively when reading, but writes them with this casing.
        /// </summary>
        public string Cegjegyzekszam { get; set; }

        public string Adoszam { get; set; }
        public string AMinosites { get; set; }
        public string AlapitasDatuma { get; set; }
        public string jegyzetttoke { get; set; }
        public string telephelyekszama { get; set; }
        public string optenlink { get; set; }
        public string Fotevekenyseg { get; set; }

        public string Cegjegyzesre { get; set; }
        public string Web { get; set; }
        public string Letszam { get; set; }
        public string Arbevetel { get; set; }
        public string Adozott { get; set; }
        public int? Ev { get; set; }
    }
}
