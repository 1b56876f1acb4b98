namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// A product on offer; price is filled from the store, not sent by the server.
    /// </summary>
    public class StoreProduct
    {
        public string storeid { get; set; }
        public string productname { get; set; }
        public string price { get; set; }
    }
}
