using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// One row of a balance sheet table.
    /// </summary>
    public class CellaContainer
    {
        public List<Cella> cells { get; set; }
    }

    public class Cella
    {
        public string text { get; set; }
    }
}
