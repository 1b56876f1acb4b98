/*
 * The keys are PmEnum values, so Newtonsoft.Json must parse each JSON object key into that enum.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Penzmut
    {
        public Dictionary<PmEnum, PenzugyiMutato> mutato { get; set; }
    }
}
