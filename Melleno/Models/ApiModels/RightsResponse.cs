using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Wraps one list of Rights and does not extend BaseResponse.
    /// </summary>
    public class RightsResponse
    {
        public List<Rights> rights { get; set; }
    }
}
