#pragma warning disable XFO0001
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Crashes;

namespace Melleno.Views.Company
{
    public partial class Riport : ContentView
    {

    }
}
#pragma warning restore XFO0001
