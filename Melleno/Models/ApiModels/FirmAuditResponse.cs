/*
 * Pairs one Alapadatok object with the list of Kategoria groups, each of which holds
 * KovetelesAndEgyeb elements.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class FirmAuditResponse : BaseResponse
    {
        public Alapadatok alapadatok { get; set; }
        public List<Kategoria> kategoriak { get; set; }
    }
}
