/*
 * Element type of FavouritesResponse.list, and therefore also of the browsing-history list. Every
 * field is text except AllapotKod.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class ListaElem
    {
        public string HosszuNev { get; set; }
        public string RovidNev { get; set; }
        public string CID { get; set; }

        public string Cegjegyzekszam { get; set; }

        public string Adoszam { get; set; }
        public string Szekhely { get; set; }
        /// <summary>
        /// This is a plain int, so a missing key leaves 0, and under default settings a JSON null
        /// fails to deserialize.
        /// </summary>
        public int AllapotKod { get; set; }
        public string AllapotSzoveg { get; set; }
        public string AlapitasDatuma { get; set; }
    }
}
