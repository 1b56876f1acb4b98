using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    public partial class AvailableInAppProductsForCompanyPage : ContentPage
    {
    }
}
