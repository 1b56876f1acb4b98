using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Holds two string-to-string dictionaries, sajat and jegyzett, with no further logic.
    /// </summary>
    public class SJToke
    {
        public Dictionary<string, string> sajat { get; set; }
        public Dictionary<string, string> jegyzett { get; set; }
    }
}
