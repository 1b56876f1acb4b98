/*
 * Like LoginResponse, but it also carries a list of Rights alongside the token.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class LoginAndRightsResponse : BaseResponse
    {
        public string token { get; set; }
        public List<Rights> rights { get; set; }
    }
}
