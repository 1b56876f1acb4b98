/*
 * Returns two CegLista results, exact and similar, on top of BaseResponse.
 */
namespace Melleno.Models.ApiModels
{
    public class QuickSearchResponse : BaseResponse
    {
        public CegLista exact { get; set; }
        public CegLista similar { get; set; }
    }
}
