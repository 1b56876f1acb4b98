/*
 * ToString returns megnevezes, so lists and string formatting show it. A null megnevezes yields
 * null.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class KategoriaElemBase
    {
        public string megnevezes { get; set; }
        public Negativitas negativitas { get; set; }
        public override string ToString()
        {
            return megnevezes;
        }
    }
}
