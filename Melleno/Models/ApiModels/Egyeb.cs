/*
 * Adds four text fields to KategoriaElemBase, so ToString still yields megnevezes.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Egyeb : KategoriaElemBase
    {
        public string kozzetetel { get; set; }
        public string hatalyossag_vege { get; set; }
        public string osszeg { get; set; }
        public string reszletek { get; set; }
    }
}
