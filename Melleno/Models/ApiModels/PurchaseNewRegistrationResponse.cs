namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Extends BaseResponse with a success flag and an error message string.
    /// </summary>
    public class PurchaseNewRegistrationResponse : BaseResponse
    {
        public bool success { get; set; }
        public string error { get; set; }
    }
}
