/*
 * Unlike the other requests, version is an int and os is the Os enum. Values held as strings
 * elsewhere need converting before they are set here.
 */
using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    public class MessagesRequest
    {
        public int version { get; set; }
        public Os os { get; set; }
        /// <summary>
        /// Every number here is a plain int and goes out as 0 when not set.
        /// </summary>
        public int id { get; set; }
        public int minid { get; set; }
        public string mindate { get; set; }
        public List<MessageType> type { get; set; }
        public int startindex { get; set; }
        public int maxcount { get; set; }
        public string source { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
    }
}
