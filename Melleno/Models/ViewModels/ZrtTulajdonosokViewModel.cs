using Melleno.Models.ApiModels;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A row of the private limited company owners list: name, address and influence.
    /// </summary>
    public class ZrtTulajdonosokViewModel
    {
        public string Nev { get; set; }
        public string Cim { get; set; }
        public string Befolyas { get; set; }
        public bool ShowDivider { get; set; } = true;

        public ZrtTulajdonosokViewModel(string nev, string cim, string befolyas)
        {
            Nev = nev;
            Cim = cim;
            Befolyas = befolyas;
        }

        /// <summary>
        /// An owner of the authentic database; the last one has no divider under it.
        /// </summary>
        public ZrtTulajdonosokViewModel(Tulajdonosok item, bool isLast) : this(item.nev, item.cim, item.befolyas)
        {
            ShowDivider = !isLast;
        }

        public bool ShowCim
        {
            get { return !string.IsNullOrEmpty(Cim); }
        }

        public bool ShowBefolyas
        {
            get { return !string.IsNullOrEmpty(Befolyas); }
        }
    }
}
