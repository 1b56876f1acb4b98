/*
 * Carries contact details, a free-text comment and a list of product strings, plus client
 * descriptors. No field is checked here.
 */
using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    public class RequestingOfferRequest
    {
        public string email { get; set; }
        public string phone { get; set; }
        public string username { get; set; }
        public string contactname { get; set; }
        public string firmname { get; set; }
        public string headquarters { get; set; }
        public string comment { get; set; }
        /// <summary>
        /// A List of strings that stays null unless assigned, so code that iterates it must handle
        /// null.
        /// </summary>
        public List<string> products { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
        public string deviceid { get; set; }
    }
}
