/*
 * One entry of ExportElem.export_kapcsolatok, holding orszag and arany as text.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class ExportKapcsolat
    {
        public string orszag { get; set; }
        public string arany { get; set; }
    }
}
