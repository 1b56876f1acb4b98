/*
 * Shows a company history list bound to the shared static CompanyHistoryViewModel.List and lets
 * the user search or open a company. The header swaps between a default layout and a search entry.
 * Completing the entry hands its text to SearchCompany.QuickSearch, while tapping a row pushes a
 * CompanyPage built from that row's fields. The DependencyContainer is stored once and passed to
 * each of these calls.
 */
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanySearchHistoryPage : ContentPage
    {
        private DependencyContainer _dependencyContainer;
        public CompanySearchHistoryPage(DependencyContainer dependencyContainer)
        {
            Analytics.SetCurrentScreen("Cég előzmények");
            Analytics.LogEvent("PageLoaded");
            InitializeComponent();
            _dependencyContainer = dependencyContainer;
            // The source is assigned before GetHistory runs, so the view shows whatever the shared
            // list holds at that moment.
            listView.ItemsSource = CompanyHistoryViewModel.List;
            GetHistory();
        }

        private void GetHistory()
        {
            CompanyHistory.GetList(_dependencyContainer);
        }

        private void SearchButtonClicked(object sender, System.EventArgs e)
        {
            // The two header layouts are kept mutually exclusive; Cancel reverses this swap.
            DefaultHeaderLayout.IsVisible = false;
            SearchLayout.IsVisible = true;
            SearchEntry.Focus();
        }

        private void Cancel(object sender, System.EventArgs e)
        {
            SearchLayout.IsVisible = false;
            DefaultHeaderLayout.IsVisible = true;
        }

        private async void SearchEntry_OnCompleted(object sender, System.EventArgs e)
        {
            await SearchCompany.QuickSearch(_dependencyContainer, Navigation, this, SearchEntry.Text, false);
        }

        private void listView_OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            var tappedItem = e.ItemData as CompanyHistoryViewModel;
            // PushAsync is not awaited, so the handler returns before navigation completes.
            Navigation.PushAsync(new CompanyPage(_dependencyContainer, tappedItem.Name, tappedItem.Address, tappedItem.Status, tappedItem.Id, false));
        }
    }
}
