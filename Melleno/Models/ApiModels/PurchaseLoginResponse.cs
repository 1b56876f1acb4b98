/*
 * Adds a success flag and an error string to BaseResponse.
 */
namespace Melleno.Models.ApiModels
{
    public class PurchaseLoginResponse : BaseResponse
    {
        public bool success { get; set; }
        public string error { get; set; }
    }
}
