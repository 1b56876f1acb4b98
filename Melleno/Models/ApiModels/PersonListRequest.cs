/*
 * Person search body with optional paging, name and mothersname, an address split into ten
 * separate fields, a birthday string, and the shared client fields with deviceid.
 */
namespace Melleno.Models.ApiModels
{
    public class PersonListRequest
    {
        /// <summary>
        /// Unlike in LightRequest, the paging values are nullable, so under default settings
        /// leaving them unset sends null instead of 0.
        /// </summary>
        public int? startindex { get; set; }
        public int? maxcount { get; set; }
        public string name { get; set; }
        public string mothersname { get; set; }
        public string address_zip { get; set; }
        public string address_city { get; set; }
        public string address_district { get; set; }
        public string address_nameofpublicplace { get; set; }
        public string address_typeofpublicplace { get; set; }
        public string address_number { get; set; }
        public string address_building { get; set; }
        public string address_stairway { get; set; }
        public string address_floor { get; set; }
        public string address_door { get; set; }
        /// <summary>
        /// birthday is plain text, so the type does not check its format.
        /// </summary>
        public string birthday { get; set; }
        public string source { get; set; }
        public string version { get; set; }
        public string os { get; set; }
        public string os_version { get; set; }
        public string screen_resolution_x { get; set; }
        public string screen_resolution_y { get; set; }
        public string deviceid { get; set; }
    }
}
