/*
 * Wraps a Header and a Footer around the subtitles and rovatok lists. The non-nullable sortenabled
 * reads false when its key is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class HistoryResponse : BaseResponse
    {
        public string title { get; set; }
        public List<SubTitle> subtitles { get; set; }
        public Header header { get; set; }
        public bool sortenabled { get; set; }
        public List<Rovat> rovatok { get; set; }
        public Footer footer { get; set; }
    }
}
