using Melleno.Models.ApiModels;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A row of the owners list: name, mother's name and the influence/voting share text, with
    /// network icons only when there is a network to open.
    /// </summary>
    public class TulajdonosokViewModel
    {
        public string Nev { get; set; }
        /// <summary>
        /// Already formatted by the caller, e.g. "(mother's name: X)".
        /// </summary>
        public string AnyjaNeve { get; set; }
        /// <summary>
        /// The share text the caller built from influence and voting rights.
        /// </summary>
        public string BefAndSzavjog { get; set; }
        public string Szem_kapcs_halo { get; set; }
        public string Kapcs_halo { get; set; }
        public bool ShowDivider { get; set; } = true;

        public TulajdonosokViewModel(string nev, string anyjaNeve, string befAndSzavjog, string szemKapcsHalo, string kapcsHalo)
        {
            Nev = nev;
            AnyjaNeve = anyjaNeve;
            BefAndSzavjog = befAndSzavjog;
            Szem_kapcs_halo = szemKapcsHalo;
            Kapcs_halo = kapcsHalo;
        }

        /// <summary>
        /// An owner of the authentic database; the last one has no divider under it.
        /// </summary>
        public TulajdonosokViewModel(Tulajdonosok item, bool isLast) : this(item.nev, "", "", item.szem_kapcs_halo, item.kapcs_halo)
        {
            ShowDivider = !isLast;
        }

        public bool ShowAnyjaNeve
        {
            get { return !string.IsNullOrEmpty(AnyjaNeve); }
        }

        public bool ShowBefAndSzavjog
        {
            get { return !string.IsNullOrEmpty(BefAndSzavjog); }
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
