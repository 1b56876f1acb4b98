/*
 * Three lists, where eu and hazai share the EuPalyazat element type. The two index ints default to
 * 0 when absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Palyazatok
    {
        public List<KozbeszerzesiPalyazat> kozbeszerzesi { get; set; }
        public List<EuPalyazat> eu { get; set; }
        public List<EuPalyazat> hazai { get; set; }
        public int kozbeszerzesiIndex { get; set; }
        public int euIndex { get; set; }
    }
}
