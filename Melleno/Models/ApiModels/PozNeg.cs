/*
 * Two flags, five string lists and two info texts. The flags are plain bools that read false when
 * absent, while missing lists stay null rather than empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class PozNeg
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
