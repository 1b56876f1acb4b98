using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Favourite firms, listed in the same ListaElem shape as search results.
    /// </summary>
    public class FavouritesResponse : BaseResponse
    {
        public List<ListaElem> list { get; set; }
    }
    /// <summary>
    /// A non-nullable bool, so an absent key reads as false.
    /// </summary>
    public class IsFavouriteResponse : BaseResponse
    {
        public bool isfavourite { get; set; }
    }
    /// <summary>
    /// The browsing history comes in the same shape as the favourites.
    /// </summary>
    public class BrowsingHistoryResponse : FavouritesResponse
    {
    }
}
