/*
 * Gives the Riport content view a constructor whose body runs no statements.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    public partial class Riport : ContentView
    {
        public Riport()
        {

        }
    }
}
