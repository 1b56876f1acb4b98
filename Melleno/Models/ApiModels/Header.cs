/*
 * companyname, headquarters, taxnum and regnum as plain strings. Absent keys stay null.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Header
    {
        public string companyname { get; set; }
        public string headquarters { get; set; }
        public string taxnum { get; set; }
        public string regnum { get; set; }
    }
}
