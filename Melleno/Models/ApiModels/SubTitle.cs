namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// A text value with an optional integer index that stays null when absent.
    /// </summary>
    public class SubTitle
    {
        public int? index { get; set; }
        public string text { get; set; }
    }
}
