/*
 * A button view whose click broadcasts a "ToggleMenu" message through MessagingCenter for
 * subscribers to act on.
 */
using System;
using Melleno.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuButton : ContentView
    {
        public MenuButton()
        {
            InitializeComponent();
        }

        void MenuButtonClicked(object sender, System.EventArgs e)
        {
            // The message is sent as if from the static page instance, so only subscribers
            // registered for that sender receive it.
            MessagingCenter.Send<MainSearchPage, string>(MainSearchPage.MyMainSearchPage, "ToggleMenu", "");
        }
    }
}
