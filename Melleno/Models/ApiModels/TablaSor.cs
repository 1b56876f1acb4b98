using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Holds two lists: Blokk cells and Attributum attributes, with no logic.
    /// </summary>
    public class TablaSor
    {
        public List<Blokk> cells { get; set; }
        public List<Attributum> attributes { get; set; }
    }
}
