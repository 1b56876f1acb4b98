/*
 * Code-behind for a XAML-compiled content page whose constructor only builds the declared layout.
 */
using Plugin.InAppBilling;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvailableInAppProductsForCompanyPage : ContentPage
    {
        public AvailableInAppProductsForCompanyPage()
        {
            // This must run before any element named in the XAML is accessed.
            InitializeComponent();
        }
    }
}
