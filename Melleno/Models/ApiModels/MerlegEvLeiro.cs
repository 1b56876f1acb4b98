/*
 * A nullable ev, with ertek and tendencia kept as text.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class MerlegEvLeiro
    {
        public int? ev { get; set; }
        public string ertek { get; set; }
        public string tendencia { get; set; }
    }
}
