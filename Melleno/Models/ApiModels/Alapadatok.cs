/*
 * Plain data holders with no logic. Cegallapot sits inside Alapadatok and pairs a text with a
 * Coloring value. Dates stay strings and are not parsed here.
 */
namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Basic company data heading the report, the analysis and the firm audit.
    /// </summary>
    public class Alapadatok
    {
        public string nev { get; set; }
        public string adoszam { get; set; }
        public TaxNumberState adoszam_allapot { get; set; }
        public string regnum { get; set; }
        public string alapitas_datuma { get; set; }
        public Cegallapot cegallapot { get; set; }
        public string fotev { get; set; }
        public string letszam { get; set; }
        public string jogelod { get; set; }
        public string jogutod { get; set; }
        /// <summary>
        /// A non-nullable bool: a missing value and an explicit false read the same.
        /// </summary>
        public bool eltiltott_szemely { get; set; }
    }

    public class Cegallapot
    {
        public string megnevezes { get; set; }
        public Coloring szinezes { get; set; }
    }
}
