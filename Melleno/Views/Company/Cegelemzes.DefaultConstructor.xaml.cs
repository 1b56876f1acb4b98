/*
 * Parameterless constructor for a partial ContentView whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Melleno.Views;

namespace Melleno.Views.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegelemzes : ContentView
    {
        public Cegelemzes()
        {
            // Builds the XAML-declared child elements; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
