/*
 * Its properties are the union of those in Koveteles and Egyeb, so one element type takes either
 * JSON shape. The fields belonging to the other shape stay null.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class KovetelesAndEgyeb : KategoriaElemBase
    {
        public string esedekesseg { get; set; }
        public string bejelentes { get; set; }
        public string koveteles_osszege { get; set; }
        public string allaspont { get; set; }
        public string kozzetetel { get; set; }
        public string hatalyossag_vege { get; set; }
        public string osszeg { get; set; }
        public string reszletek { get; set; }
    }
}
