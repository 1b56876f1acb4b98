namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Holds a nullable validity flag and an index kept as a string.
    /// </summary>
    public class Stability
    {
        public bool? valid { get; set; }
        public string index { get; set; }
    }
}
