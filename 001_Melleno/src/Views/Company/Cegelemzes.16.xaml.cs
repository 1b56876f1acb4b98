using Melleno.Classes.ClassCompany;
using Melleno.DB;
using Melleno.Enums;
using Melleno.Enums.EnumsCompany;
using Melleno.Helpers;
using Melleno.Helpers.CreatePDF;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegelemzes : ContentView
    {
        public Cegelemzes()
        {
        }
    }
}
