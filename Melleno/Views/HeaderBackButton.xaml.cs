using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeaderBackButton : ContentView
    {
        public HeaderBackButton()
        {
            InitializeComponent();
        }

        private async void BackButtonClicked(object sender, EventArgs e)
        {
            // The view takes its navigation from the page it sits on, so this pops that page.
            await Navigation.PopAsync();
        }
    }
}
