/*
 * Request body for a cid that combines many on/off switches with numeric limits, a year, a date
 * string and a Validity value, then appends the shared client-description fields.
 */
namespace Melleno.Models.ApiModels
{
    public class ContactNetworkRequest
    {
        public string cid { get; set; }
        /// <summary>
        /// verticalcutratio is a float and the switches are plain bools, so under default settings
        /// any that are never set still go out as 0 or false.
        /// </summary>
        public float verticalcutratio { get; set; }
        public bool imagemap { get; set; }
        public bool links { get; set; }
        /// <summary>
        /// year is the only nullable number here, so it can be sent as null. dismissover and
        /// omitaddressconnectionsover go out as 0 when never set.
        /// </summary>
        public int? year { get; set; }
        public bool predsucc { get; set; }
        public bool manager { get; set; }
        public bool owner { get; set; }
        public Validity validity { get; set; }
        public bool onlyoperating { get; set; }
        public bool clientinfo { get; set; }
        public bool addressconnections { get; set; }
        public bool vt { get; set; }
        public string date { get; set; }
        public bool incompleteaddresses { get; set; }
        public int dismissover { get; set; }
        public int omitaddressconnectionsover { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
    }
}
