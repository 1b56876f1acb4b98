namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Three strings per entry, nev, cim and befolyas, with no logic.
    /// </summary>
    public class ZrtTulajdonos
    {
        public string nev { get; set; }
        public string cim { get; set; }
        public string befolyas { get; set; }
    }
}
