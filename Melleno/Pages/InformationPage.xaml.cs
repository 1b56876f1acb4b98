/*
 * Shows an information page with the app version, hides its premium entries when PremiumHider says
 * so, and lets the header switch to a search entry whose completed text goes to
 * SearchCompany.QuickSearch along with the shared dependency container and this page's navigation.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Melleno.Logic;
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models;
using Melleno.Resx;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationPage : ContentPage
    {
        private readonly DependencyContainer _dependencyContainer;
        public InformationPage(DependencyContainer dependencyContainer)
        {
            Analytics.SetCurrentScreen("Információ");
            Analytics.LogEvent("PageLoaded");

            _dependencyContainer = dependencyContainer;
            
            // Must come before any use of ProgramVersion or the premium elements, which the XAML
            // creates.
            InitializeComponent();

            ProgramVersion.Text = AppResources.ProgramVersion + ": " + Constants.AppVersion;
            
            // Otherwise the seven premium items keep their XAML visibility.
            if (!PremiumHider.IsVisible())
            {
                InfoPage_ContactDatasheet_Premium.IsVisible = false;
                InfoPage_ProductBalance_Premium.IsVisible = false;
                InfoPage_ProductCertificateOfIncorporation_Premium.IsVisible = false;
                InfoPage_ProductCompanyHistory_Premium.IsVisible = false;
                InfoPage_ProductCompanyAnalysis_Premium.IsVisible = false;
                InfoPage_GalralorTimeLine_Premium.IsVisible = false;
                InfoPage_CompanyInspectorService_Premium.IsVisible = false;
            }
        }

        /// <summary>
        /// Swaps the header for the search bar; Cancel reverses this without clearing the entry
        /// text.
        /// </summary>
        private void SearchButtonClicked(object sender, EventArgs e)
        {
            DefaultHeaderLayout.IsVisible = false;
            SearchLayout.IsVisible = true;
            SearchEntry.Focus();
        }
        
        private void Cancel(object sender, EventArgs e)
        {
            SearchLayout.IsVisible = false;
            DefaultHeaderLayout.IsVisible = true;
        }
        
        private async void SearchEntry_OnCompleted(object sender, EventArgs e)
        {
            // Sends the raw entry text, with no trimming or empty check here.
            await SearchCompany.QuickSearch(_dependencyContainer, Navigation, this, SearchEntry.Text, false);
        }
    }
}
