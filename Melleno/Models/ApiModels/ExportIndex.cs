/*
 * A text index with a nullable valid flag, which is null when absent.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class ExportIndex
    {
        public string index { get; set; }
        public bool? valid { get; set; }
    }
}
