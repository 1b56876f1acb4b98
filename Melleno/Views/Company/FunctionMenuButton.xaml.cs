/*
 * Builds a menu button view from compiled XAML and binds it to the view model given to the
 * constructor.
 */
using Syncfusion.SfGauge.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Border;
using Melleno.Models;
using Melleno.Models.ViewModels;
namespace Melleno.Views.Company
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FunctionMenuButton : ContentView
    {
        public FunctionMenuButton(FunctionMenuButtonViewModel model)
        {
            InitializeComponent();
            // The XAML-built child elements inherit this model as their binding context, so their
            // bindings read from it.
            BindingContext = model;
        }
    }
}
