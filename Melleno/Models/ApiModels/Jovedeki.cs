/*
 * Two strings, bejaltipusnev and szoveg. Absent keys leave them null.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Jovedeki
    {
        public string bejaltipusnev { get; set; }
        public string szoveg { get; set; }
    }
}
