/*
 * Shows a contact screen: the constructor reports the screen name and a page-load event to
 * analytics, then builds the XAML layout, and three button handlers each pass a phone, mail or web
 * URI to the platform launcher, which opens the matching app.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melleno.Logic.Firebase;

using Melleno.Resx;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Essentials;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginInformationPage : ContentPage
    {
        public LoginInformationPage()
        {
            Analytics.SetCurrentScreen("Bejelentkezés információ");
            Analytics.LogEvent("PageLoaded");
            InitializeComponent();
        }

        private async void PhoneButtonClicked(object sender, EventArgs e)
        {
            // The tel: scheme makes the launcher open the dialer with this number filled in.
            await Launcher.OpenAsync(new Uri(string.Format("tel:{0}", "+36-1-555-0100")));
        }

        private async void EmailButtonClicked(object sender, EventArgs e)
        {
            await Launcher.OpenAsync(new Uri("mailto:info@contact.example"));
        }

        private async void WebButtonClicked(object sender, EventArgs e)
        {
            await Launcher.OpenAsync(new Uri("http://www.contact.example"));
        }
    }
}
