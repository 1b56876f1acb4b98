using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    /// <summary>
    /// Shown while App starts up; App then replaces MainPage with the tutorial, marketing, search or
    /// login page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
