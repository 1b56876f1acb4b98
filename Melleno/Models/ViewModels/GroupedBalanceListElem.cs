using System.Collections.Generic;
using Melleno.Models.ApiModels;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// The balance sheet files of one date and filing.
    /// </summary>
    public class GroupedBalanceListElem
    {
        public string datum { get; set; }
        public string beadas { get; set; }
        public List<BalancelistElem> FileList { get; set; } = new List<BalancelistElem>();
    }
}
