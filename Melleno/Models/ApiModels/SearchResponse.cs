namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Same shape as QuickSearchResponse: exact and similar CegLista on BaseResponse.
    /// </summary>
    public class SearchResponse : BaseResponse
    {
        public CegLista exact { get; set; }
        public CegLista similar { get; set; }
    }
}
