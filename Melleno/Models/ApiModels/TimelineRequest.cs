using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Specifies a timeline query for one cid. It carries a float ratio, an imagemap flag, start
    /// and end dates as strings, a list of int fields and four category flags.
    /// </summary>
    public class TimelineRequest
    {
        public string cid { get; set; }
        public float verticalcutratio { get; set; }
        public bool imagemap { get; set; }
        /// <summary>
        /// Dates are strings, so their format is whatever the caller writes; nothing here parses or
        /// checks it.
        /// </summary>
        public string startdate { get; set; }
        public string enddate { get; set; }
        public List<int> fields { get; set; }
        /// <summary>
        /// These four flags are plain bools, each false unless set.
        /// </summary>
        public bool positive { get; set; }
        public bool negative { get; set; }
        public bool ownership { get; set; }
        public bool finance { get; set; }

        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
    }
}
