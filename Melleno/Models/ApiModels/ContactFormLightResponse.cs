/*
 * Response model whose Phones, Faxes, Emails and Webs are single strings. ContactFormResponse uses
 * the same names as lists, so each type fits only one JSON shape.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class ContactFormLightResponse : BaseResponse
    {
        public string LongName { get; set; }
        public string MainTeaorText { get; set; }
        public string TaxNum { get; set; }
        public string RegNum { get; set; }
        public string Headquaters { get; set; }
        public string Manager { get; set; }
        public string Phones { get; set; }
        public string Faxes { get; set; }
        public string Emails { get; set; }
        public string Webs { get; set; }
        public string optenlink { get; set; }
    }
}
