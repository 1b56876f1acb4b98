namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Holds one updateTime value as a string, left unparsed.
    /// </summary>
    public class UpdateTimeResponse
    {
        public string updateTime { get; set; }
    }
}
