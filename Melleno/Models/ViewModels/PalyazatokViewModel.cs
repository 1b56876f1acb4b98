namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A row of the public procurement and EU grant lists: date, name and amount; the last row has
    /// no divider under it.
    /// </summary>
    public class PalyazatokViewModel
    {
        public string TamDont { get; set; }
        public string Neve { get; set; }
        public string Osszeg { get; set; }
        public bool ShowDivider { get; set; }

        public PalyazatokViewModel(string tamDont, string neve, string osszeg, bool isLast)
        {
            TamDont = tamDont;
            Neve = neve;
            Osszeg = osszeg;
            ShowDivider = !isLast;
        }
    }
}
