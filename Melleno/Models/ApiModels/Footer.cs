/*
 * Four text fields. querytime, gazettedate and updatetime arrive as strings, so no date parsing
 * happens here.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Footer
    {
        public string copyright { get; set; }
        public string querytime { get; set; }
        public string gazettedate { get; set; }
        public string updatetime { get; set; }
    }
}
