namespace Melleno.Views.Company
{




    using Xamarin.Forms;

    using Xamarin.Forms.Xaml;

    using Syncfusion.ListView.XForms;



    public partial class Cegelemzes : ContentView

    {

    }

}
