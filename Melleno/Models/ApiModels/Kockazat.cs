/*
 * Text classification fields, where besorolas has a _new partner, plus a nullable stress int that
 * stays null when absent.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Kockazat
    {
        public string besorolas { get; set; }
        public string index { get; set; }
        public int? stress { get; set; }
        public string besorolas_new { get; set; }
        public string ev_rating { get; set; }
        public string ev_text { get; set; }
    }
}
