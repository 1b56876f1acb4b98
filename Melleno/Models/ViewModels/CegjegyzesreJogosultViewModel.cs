namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A row of the persons entitled to sign for the company. The network icons show only when
    /// there is a network to open; engedelyAzonosito, nev and poszt are the rows of the
    /// authentic database.
    /// </summary>
    public class CegjegyzesreJogosultViewModel
    {
        public string Nev { get; set; }
        /// <summary>
        /// Already formatted by the caller, e.g. "(mother's name: X)".
        /// </summary>
        public string AnyjaNeve { get; set; }
        public string Szemely_tisztseg_tipus { get; set; }
        public string Szem_kapcs_halo { get; set; }
        public string Kapcs_halo { get; set; }
        public bool ShowDivider { get; set; }

        public string engedelyAzonosito { get; set; }
        public string nev { get; set; }
        public string poszt { get; set; }

        public CegjegyzesreJogosultViewModel()
        {
        }

        public CegjegyzesreJogosultViewModel(string nev, string anyjaNeve, string szemelyTisztsegTipus, string szemKapcsHalo, string kapcsHalo, bool isLast = false)
        {
            Nev = nev;
            AnyjaNeve = anyjaNeve;
            Szemely_tisztseg_tipus = szemelyTisztsegTipus;
            Szem_kapcs_halo = szemKapcsHalo;
            Kapcs_halo = kapcsHalo;
            ShowDivider = !isLast;
        }

        public bool ShowAnyjaNeve
        {
            get { return !string.IsNullOrEmpty(AnyjaNeve); }
        }

        public bool ShowSzemely_tisztseg_tipus
        {
            get { return !string.IsNullOrEmpty(Szemely_tisztseg_tipus); }
        }

        /// <summary>
        /// The contact network glyph of the icon font.
        /// </summary>
        public string Szem_kapcs_halo_Icon
        {
            get { return string.IsNullOrEmpty(Szem_kapcs_halo) ? "" : "\uE909"; }
        }

        public string Kapcs_halo_Icon
        {
            get { return string.IsNullOrEmpty(Kapcs_halo) ? "" : "\uE909"; }
        }
    }
}
