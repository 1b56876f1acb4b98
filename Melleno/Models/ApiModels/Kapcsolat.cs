/*
 * Four strings: nev, web, tel and email. Missing keys deserialize to null.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Kapcsolat
    {
        public string nev { get; set; }
        public string web { get; set; }
        public string tel { get; set; }
        public string email { get; set; }
    }
}
