using System.Collections.ObjectModel;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// The person history shown on the pages: List holds it all, ShortList its first five
    /// entries; PersonHistory fills both.
    /// </summary>
    public static class PersonHistoryViewModel
    {
        public static ObservableCollection<PersonListModel> List { get; } = new ObservableCollection<PersonListModel>();
        public static ObservableCollection<PersonListModel> ShortList { get; } = new ObservableCollection<PersonListModel>();
    }
}
