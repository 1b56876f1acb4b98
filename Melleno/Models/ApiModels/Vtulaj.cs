namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Describes one entry with an optional azon, name, address and state strings, three flags, and
    /// bef and kozv_bef values kept as text.
    /// </summary>
    public class Vtulaj
    {
        public int? azon { get; set; }
        public string nev { get; set; }
        public string nev_rovid { get; set; }
        public string anyja { get; set; }
        public string cim { get; set; }
        public string orsz { get; set; }
        public string allapotkod { get; set; }
        public string allapot { get; set; }
        /// <summary>
        /// szemely, vegso and pontos are non-nullable bools, so absent values read as false.
        /// </summary>
        public bool szemely { get; set; }
        public bool vegso { get; set; }
        public string bef { get; set; }
        public string kozv_bef { get; set; }
        public bool pontos { get; set; }
        public string ugras { get; set; }

        public string kapcs_halo { get; set; }

        public string ceg_riport { get; set; }

        public string szem_kapcs_halo { get; set; }

        public string kozv_tul_bef { get; set; }

        /// <summary>
        /// A nullable int, so null means no value rather than 0.
        /// </summary>
        public int? tablazat { get; set; }
    }
}
