namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Ten flat fields for one record: an int azonosito and nine strings. Among the strings are
    /// netto_arbev, adozott_eredmeny and letszam, which stay text so any formatting or parsing is
    /// left to callers.
    /// </summary>
    public class Tag
    {
        public int azonosito { get; set; }
        public string cegjegyzekszam { get; set; }
        public string cegnev { get; set; }
        public string szekhely { get; set; }
        public string adoszam { get; set; }
        public string allapot { get; set; }
        public string allapot_szoveg { get; set; }
        public string netto_arbev { get; set; }
        public string adozott_eredmeny { get; set; }
        public string letszam { get; set; }
    }
}
