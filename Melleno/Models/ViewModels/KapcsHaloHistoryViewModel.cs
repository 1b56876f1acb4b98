using System.Collections.ObjectModel;
using Melleno.Models.Helpers;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// One step of the path walked through contact networks (companies and people); List holds the
    /// path, newest last.
    /// </summary>
    public class KapcsHaloHistoryViewModel : CompanyHistoryModel
    {
        public static ObservableCollection<KapcsHaloHistoryViewModel> List { get; } = new ObservableCollection<KapcsHaloHistoryViewModel>();

        public KapcsHaloHistoryViewModel(string name, string address, int status, string id) : base(name, address, status, id)
        {
        }
    }
}
