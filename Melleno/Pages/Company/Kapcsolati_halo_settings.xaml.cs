using Melleno.Logic.Helpers;
using Melleno.Models.ViewModels;
using Melleno.Pages.Person;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Kapcsolati_halo_settings : ContentPage
    {
        /// <summary>
        /// Static so the settings stay between openings of this page; CompanyPage and PersonPage
        /// start it afresh for each company or person.
        /// </summary>
        public static Kapcsolati_halo_SettingsViewModel viewModel = new Kapcsolati_halo_SettingsViewModel();
        private readonly Kapcsolati_halo_SettingsViewModel backupModel;
        /// <summary>
        /// "company" or "person": which page gets the ReloadKapcsHalo message.
        /// </summary>
        private readonly string _type;

        public Kapcsolati_halo_settings(DependencyContainer dependencyContainer, string type)
        {
            _type = type;
            InitializeComponent();
            // Cancel and Back go back to the settings the page opened with.
            backupModel = (Kapcsolati_halo_SettingsViewModel)viewModel.Clone();
            BindingContext = viewModel;
            OnlyValidDataCheckBox.IsChecked = !viewModel.InvalidRelationships && !viewModel.ObsoleteRelationships;
        }

        protected override bool OnBackButtonPressed()
        {
            viewModel = backupModel;
            return base.OnBackButtonPressed();
        }

        private void CancelButtonClicked(object sender, System.EventArgs e)
        {
            viewModel = backupModel;
            Navigation.PopAsync();
        }

        private void ApplyClicked(object sender, System.EventArgs e)
        {
            // Without "only valid data" the network shows invalid and obsolete relationships too.
            viewModel.InvalidRelationships = !(OnlyValidDataCheckBox.IsChecked ?? true);
            viewModel.ObsoleteRelationships = !(OnlyValidDataCheckBox.IsChecked ?? true);

            MainContent.IsVisible = false;
            ActivityIndicator.IsVisible = true;
            ActivityIndicator.IsRunning = true;
            Navigation.PopAsync();
            if (_type == "person")
            {
                MessagingCenter.Send(PersonPage.myPersonPage, "ReloadKapcsHalo", viewModel);
            }
            else
            {
                MessagingCenter.Send(CompanyPage.myCompanyPage, "ReloadKapcsHalo", viewModel);
            }
        }
    }
}
