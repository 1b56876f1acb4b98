using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    public partial class Cegelemzes : ContentView
    {
    }

}
