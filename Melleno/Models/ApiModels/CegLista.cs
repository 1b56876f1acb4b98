/*
 * A list of ListaElem together with an int total_found that may be null.
 */
using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    public class CegLista
    {
        public List<ListaElem> list { get; set; }
        public int? total_found { get; set; }
    }
}
