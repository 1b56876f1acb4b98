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
