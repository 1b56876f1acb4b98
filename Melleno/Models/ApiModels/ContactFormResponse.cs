/*
 * Same property names as ContactFormLightResponse, except that Phones, Faxes, Emails and Webs are
 * List<string>.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class ContactFormResponse : BaseResponse
    {
        public string LongName { get; set; }
        public string MainTeaorText { get; set; }
        public string TaxNum { get; set; }
        public string RegNum { get; set; }
        public string Headquaters { get; set; }
        public string Manager { get; set; }
        /// <summary>
        /// Newtonsoft.Json will not read a plain JSON string into List&lt;string&gt;, so these four
        /// expect arrays. An absent key leaves the list null.
        /// </summary>
        public List<string> Phones { get; set; }
        public List<string> Faxes { get; set; }
        public List<string> Emails { get; set; }
        public List<string> Webs { get; set; }
        public string optenlink { get; set; }
    }
}
