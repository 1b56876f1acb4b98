namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Fields every response may carry: valid false comes with a text to show.
    /// </summary>
    public class BaseResponse
    {
        public bool? valid { get; set; }
        public string text { get; set; }
        public string error { get; set; }
    }
}
