/*
 * Adds a success flag, false when absent, and an error string.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class PurchaseChangePasswordResponse : BaseResponse
    {
        public bool success { get; set; }
        public string error { get; set; }
    }
}
