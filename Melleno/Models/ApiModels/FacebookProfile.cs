/*
 * Keeps only the strings id and email. By default, Newtonsoft.Json ignores any other keys in the
 * payload.
 */
using Xamarin.Forms.Xaml;

namespace Melleno.Models.ApiModels
{
    public class FacebookProfile
    {
        public string id { get; set; }
        public string email { get; set; }
    }
}
