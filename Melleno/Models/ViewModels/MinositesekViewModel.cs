namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A row of the certifications list.
    /// </summary>
    public class MinositesekViewModel
    {
        public string Text { get; set; }

        public MinositesekViewModel(string text)
        {
            Text = text;
        }
    }
}
