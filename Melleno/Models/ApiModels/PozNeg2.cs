/*
 * Same members and types as PozNeg, so both read the same JSON. As distinct types, though, an
 * instance of one cannot be assigned to the other without copying each member.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Melleno.Models.ApiModels
{
    public class PozNeg2
    {
        public bool vanpozitiv { get; set; }
        public bool vannegativ { get; set; }
        public List<string> pozitiv_hatalyos { get; set; }
        public List<string> pozitiv_ketev { get; set; }
        public List<string> negativ_hatalyos { get; set; }
        public List<string> negativ_ketev { get; set; }
        public List<string> egyeb_ketev { get; set; }
        public string poz_info { get; set; }
        public string neg_info { get; set; }
    }
  
}
