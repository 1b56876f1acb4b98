/*
 * Holds only a list of CellaContainer cells, which is null when absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class MerlegTablazat
    {
        public List<CellaContainer> cells { get; set; }
        
    }
}
