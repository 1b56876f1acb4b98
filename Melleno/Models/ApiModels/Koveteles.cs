/*
 * Adds four text fields to KategoriaElemBase. KovetelesAndEgyeb repeats them so it can hold either
 * shape.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Koveteles : KategoriaElemBase
    {
        public string esedekesseg { get; set; }
        public string bejelentes { get; set; }
        public string koveteles_osszege { get; set; }
        public string allaspont { get; set; }
    }

}
