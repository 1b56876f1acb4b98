/*
 * Constructs the page by loading its compiled XAML layout, with no other setup.
 */
using Melleno.Resx;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvailableInAppProductsForCompanyPage : ContentPage
    {
        public AvailableInAppProductsForCompanyPage()
        {
            // Elements named in the XAML stay null until this call assigns them.
            InitializeComponent();
        }
    }
}
