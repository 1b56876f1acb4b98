/*
 * Three plain bools that read as false when absent, plus two nullable ints that stay null.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class EgyebInfo
    {
        public bool tul_valt { get; set; }
        public bool fotev_valt { get; set; }
        public bool cim_valt { get; set; }
        public int? kapcs_szam { get; set; }
        public int? kapcs_elj { get; set; }
    }
}
