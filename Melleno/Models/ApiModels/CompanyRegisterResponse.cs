using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// index is not sent by the server: the page keeps the count of items shown in it.
    /// </summary>
    public class CompanyRegisterResponse : BaseResponse
    {
        public List<CompanyRegisterListElem> list { get; set; }
        public int index { get; set; }
    }

    /// <summary>
    /// One register document; primary_key and type identify it for the download.
    /// </summary>
    public class CompanyRegisterListElem
    {
        public string primary_key { get; set; }
        public CompanyRegisterType type { get; set; }
        public string title { get; set; }
        public string extension { get; set; }
        public string datum { get; set; }
        public string megjelenes { get; set; }
        public string info { get; set; }
    }
}
