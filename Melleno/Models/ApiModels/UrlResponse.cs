namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Holds Url, BaseUrl and Token strings, and does not extend BaseResponse.
    /// </summary>
    public class UrlResponse
    {
        public string Url { get; set; }
        public string BaseUrl { get; set; }
        public string Token { get; set; }
    }
}
