namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// A person entitled to sign for the company: the owner fields plus the post held.
    /// </summary>
    public class Cegjog : Tulajdonos
    {
        public string szemely_tisztseg_tipus { get; set; }
    }
}
