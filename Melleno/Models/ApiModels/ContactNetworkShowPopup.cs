/*
 * Every property is nullable, so a payload lacking a key leaves that property null, and a null
 * ShowPopup is distinct from false. Unlike the responses, it does not derive from BaseResponse.
 */
namespace Melleno.Models.ApiModels
{
    public class ContactNetworkShowPopup
    {
        public int? TooManyConnections { get; set; }
        public bool? ShowPopup { get; set; }
        public string PopupText { get; set; }
        public string PopupOK { get; set; }
        public string PopupCancel { get; set; }
        public int? TooManyAddressConnections { get; set; }
        public string FileName { get; set; }
    }
}
