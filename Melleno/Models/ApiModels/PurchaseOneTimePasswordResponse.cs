namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Extends BaseResponse with a success flag and an error string.
    /// </summary>
    public class PurchaseOneTimePasswordResponse : BaseResponse
    {
        public bool success { get; set; }
        public string error { get; set; }
    }
}
