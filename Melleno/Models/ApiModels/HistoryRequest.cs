/*
 * Request keyed by firmId with an optional date range and an optional HistoryOrder. Each is
 * nullable, so under default settings an unset one is sent as null rather than a default value.
 */
using System;

namespace Melleno.Models.ApiModels
{
    public class HistoryRequest
    {
        public string firmId { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public HistoryOrder? orderBy { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
    }
}
