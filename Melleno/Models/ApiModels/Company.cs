using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// The company linked to a person in the person search.
    /// </summary>
    public class Company
    {
        public string ID { get; set; }
        public string FullName { get; set; }
        public string Name { get; set; }
        public string RegNum { get; set; }
        public int Turnover { get; set; }
        public List<string> Addresses { get; set; }
    }
}
