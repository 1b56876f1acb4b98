/*
 * Text levels szint25, szint50 and szint75, with ertek and valtozas, plus a nullable kisebbjobb
 * flag that stays null when absent.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class PenzugyiMutato
    {
        public string szint25 { get; set; }
        public string szint50 { get; set; }
        public string szint75 { get; set; }
        public string ertek { get; set; }
        public string valtozas { get; set; }
        public bool? kisebbjobb { get; set; }
    }
}
