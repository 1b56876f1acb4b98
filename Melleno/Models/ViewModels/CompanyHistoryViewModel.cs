using System.Collections.ObjectModel;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.Helpers;
using Xamarin.Forms;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A row of the company history. List holds the whole history, ShortList its first five
    /// entries; CompanyHistory fills both.
    /// </summary>
    public class CompanyHistoryViewModel : CompanyHistoryModel
    {
        public static ObservableCollection<CompanyHistoryViewModel> List { get; } = new ObservableCollection<CompanyHistoryViewModel>();
        public static ObservableCollection<CompanyHistoryViewModel> ShortList { get; } = new ObservableCollection<CompanyHistoryViewModel>();

        public CompanyHistoryViewModel(string name, string address, int status, string id) : base(name, address, status, id)
        {
        }

        /// <summary>
        /// Status icon and colour from Status read as a Coloring value.
        /// </summary>
        public string Icon
        {
            get { return IconHelper.GetCegMukodikIconByColor((Coloring)Status); }
        }

        public Color IconColor
        {
            get { return ColoringHelper.GetColor((Coloring)Status); }
        }
    }
}
