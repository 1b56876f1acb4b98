namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A row of the excise licence list.
    /// </summary>
    public class JovedekiViewModel
    {
        public string Bejaltipusnev { get; set; }
        public string Szoveg { get; set; }
    }
}
