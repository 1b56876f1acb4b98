/*
 * Besides the JSON fields, it has ViewLayout and index, which deserialization leaves at null and 0
 * unless the payload has those keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Melleno.Models.ApiModels
{
    public class Kategoria
    {   
        public string megnevezes { get; set; }

        public List<KovetelesAndEgyeb> elemek { get; set; }

        public StackLayout ViewLayout { get; set; }
        public int index { get; set; }
    }
}
