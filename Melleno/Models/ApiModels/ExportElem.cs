/*
 * arbev and penznem as text, plus export_kapcsolatok as a list of ExportKapcsolat orszag/arany
 * entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class ExportElem
    {
        public string arbev { get; set; }
        public string penznem { get; set; }
        public List<ExportKapcsolat> export_kapcsolatok { get; set; }
    }
}
