/*
 * Addresses is a list, so one element can carry several address strings. DateOfBirth stays text,
 * and Company is a nested object.
 */
using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    public class PersonElement
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string NameOfMother { get; set; }
        public List<string> Addresses { get; set; }
        public string DateOfBirth { get; set; }
        public Company Company { get; set; }
    }
}
