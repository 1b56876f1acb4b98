namespace Melleno.Views.Company
{
    using Melleno.Resources.Localization;

    using Melleno.Managers;

    using Melleno.Entities.Classes;

    using Melleno.ViewModels;

    using Xamarin.Forms;

    using Xamarin.Forms.Xaml;

    using Syncfusion.ListView.XForms;

    using Syncfusion.PopupLayout.XForms;

    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class Cegelemzes : ContentView

    {

    }

}
