using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvailableInAppProductsForCompanyPage : ContentPage
    {
    }
}
