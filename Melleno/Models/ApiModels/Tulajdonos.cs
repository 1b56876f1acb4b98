namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// String fields for one entry: nev, anyjaneve, szavazati_jog_merteke, befolyas_merteke with
    /// its date, plus kapcs_halo, ceg_riport, szem_kapcs_halo and kozv_tul_bef. All stay null
    /// unless set.
    /// </summary>
    public class Tulajdonos
    {
        public string nev { get; set; }
        public string anyjaneve { get; set; }
        public string szavazati_jog_merteke { get; set; }        
        public string befolyas_merteke { get; set; }
        public string befolyas_merteke_datum { get; set; }

        public string kapcs_halo { get; set; }

        public string ceg_riport { get; set; }

        public string szem_kapcs_halo { get; set; }

        public string kozv_tul_bef { get; set; }
    }
}
