/*
 * Extends BaseResponse with only the token string.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class LoginResponse : BaseResponse
    {
        public string token {get;set;}
    }
}
