using Melleno.Resx;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A row of the ultimate owners lists: name, mother's name, address, country, influence and
    /// the jump text, each line shown only when it has a value. adoazonosito, szekhely and statusz
    /// are the rows of the authentic database.
    /// </summary>
    public class VtulajViewModel
    {
        public string Nev { get; set; }
        public string AnyjaNeve { get; set; }
        public string Cim { get; set; }
        public string Orszag { get; set; }
        public string Bef { get; set; }
        public string Ugras { get; set; }
        public string Szem_kapcs_halo { get; set; }
        public string Kapcs_halo { get; set; }

        public string adoazonosito { get; set; }
        public string szekhely { get; set; }
        public string statusz { get; set; }

        public VtulajViewModel()
        {
        }

        /// <summary>
        /// The mother's name is shown as "(mother's name: X)".
        /// </summary>
        public VtulajViewModel(string nev, string anyja, string cim, string orszag, string bef, string ugras, string szemKapcsHalo, string kapcsHalo)
        {
            Nev = nev;
            if (!string.IsNullOrEmpty(anyja))
            {
                AnyjaNeve = "(" + AppResources.MotherNameShort + ": " + anyja + ")";
            }
            Cim = cim;
            Orszag = orszag;
            Bef = bef;
            Ugras = ugras;
            Szem_kapcs_halo = szemKapcsHalo;
            Kapcs_halo = kapcsHalo;
        }

        public bool ShowAnyjaNeve
        {
            get { return !string.IsNullOrEmpty(AnyjaNeve); }
        }

        public bool ShowCim
        {
            get { return !string.IsNullOrEmpty(Cim); }
        }

        public bool ShowOrszag
        {
            get { return !string.IsNullOrEmpty(Orszag); }
        }

        public bool ShowBef
        {
            get { return !string.IsNullOrEmpty(Bef); }
        }

        public bool ShowUgras
        {
            get { return !string.IsNullOrEmpty(Ugras); }
        }

        /// <summary>
        /// The contact network glyph of the icon font.
        /// </summary>
        public string Szem_kapcs_halo_Icon
        {
            get { return string.IsNullOrEmpty(Szem_kapcs_halo) ? "" : "\uE909"; }
        }
    }
}
