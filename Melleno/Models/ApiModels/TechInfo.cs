using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Holds a flat set of string properties with no behaviour. Each stays null until assigned, so
    /// readers must check for null before use.
    /// </summary>
    public class TechInfo
    {
        public string merlegev { get; set; }
        public string aggregalt_merlegev { get; set; }
        public string ceg_nincs_adat { get; set; }
        public string vtulaj_text_1 { get; set; }
        public string vtulaj_text_2 { get; set; }
        /// <summary>
        /// vtulaj_v1 and vtulaj_v2 sit beside the vtulaj_text fields. Nothing here ties them
        /// together, so keeping them consistent depends on whoever fills them.
        /// </summary>
        public string vtulaj_v1 { get; set; }
        public string vtulaj_v2 { get; set; }
        public string piackalk { get; set; }
        public string vtulaj_text_1_nincs { get; set; }
        public string vtulaj_text_2_nincs { get; set; }
        public string koltsegvetes_eloiranyzat { get; set; }
        /// <summary>
        /// The esg_ and exportkepessegi_ groups follow the same pattern of index_1, index_5, desc_1
        /// and desc_2 properties.
        /// </summary>
        public string esg_index_1 { get; set; }
        public string esg_index_5 { get; set; }
        public string esg_desc_1 { get; set; }
        public string esg_desc_2 { get; set; }
        public string exportkepessegi_index_1 { get; set; }
        public string exportkepessegi_index_5 { get; set; }
        public string exportkepessegi_desc_1 { get; set; }
        public string exportkepessegi_desc_2 { get; set; }
        /// <summary>
        /// The _new variants are separate properties, so the older and _new names can both be
        /// filled at once, and each reader picks which to use.
        /// </summary>
        public string esg_index_10_new { get; set; }
        public string esg_desc_1_new { get; set; }
        public string esg_desc_2_new { get; set; }
    }
}
