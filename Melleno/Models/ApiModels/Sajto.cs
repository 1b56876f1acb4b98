namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Five string properties for one item: cim, leiras, forras, megjelenes and url.
    /// </summary>
    public class Sajto
    {
        public string cim { get; set; }
        public string leiras { get; set; }
        public string forras { get; set; }
        public string megjelenes { get; set; }
        public string url { get; set; }
    }
}
