using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Xamarin.Forms;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A company row of the search results and the company page header.
    /// </summary>
    public class CompanyListModel
    {
        public ListaElem CompanyObject { get; set; }

        public CompanyListModel(ListaElem companyObject)
        {
            CompanyObject = companyObject;
        }

        /// <summary>
        /// The short name when there is one, otherwise the long name.
        /// </summary>
        public string Name
        {
            get
            {
                if (CompanyObject.RovidNev != null && CompanyObject.RovidNev != "")
                {
                    return CompanyObject.RovidNev;
                }
                return CompanyObject.HosszuNev;
            }
        }

        public string Address
        {
            get { return CompanyObject.Szekhely; }
        }

        /// <summary>
        /// Status icon and colour from AllapotKod read as a Coloring value.
        /// </summary>
        public string Icon
        {
            get { return IconHelper.GetCegMukodikIconByColor((Coloring)CompanyObject.AllapotKod); }
        }

        public Color IconColor
        {
            get { return ColoringHelper.GetColor((Coloring)CompanyObject.AllapotKod); }
        }
    }
}
