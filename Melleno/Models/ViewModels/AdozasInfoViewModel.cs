namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A row of the tax information list.
    /// </summary>
    public class AdozasInfoViewModel
    {
        public string Bejaltipusnev { get; set; }
        public string Kozzeteteldatum { get; set; }
    }
}
