using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    public class BalancelistResponse : BaseResponse
    {
        public List<BalancelistElem> list { get; set; }
    }

    /// <summary>
    /// One balance sheet file; primary_key and datum identify it for the download.
    /// </summary>
    public class BalancelistElem
    {
        public string primary_key { get; set; }
        public string datum { get; set; }
        public string beadas { get; set; }
        public string nev { get; set; }
        public string title { get; set; }
        public string extension { get; set; }
    }
}
