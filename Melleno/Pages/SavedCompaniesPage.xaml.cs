/*
 * Loads the saved companies once, from the constructor, on a background task, then fills listView
 * with CompanyListModel rows on the UI thread. The activity indicator is hidden whatever the
 * result. A failed call, a null response or list, or a failed validity check leaves the list empty
 * without a message. Tapping a row pushes a CompanyPage built from that row's name, seat, status
 * code and CID.
 */
using System.Linq;
using System.Threading.Tasks;
using Melleno.Logic.Helpers;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    /// <summary>
    /// The companies the user saved (the API's favourites); tapping one opens its company page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SavedCompaniesPage : ContentPage
    {
        private DependencyContainer _dependencyContainer;
        public SavedCompaniesPage(DependencyContainer dependencyContainer)
        {
            InitializeComponent();
            _dependencyContainer = dependencyContainer;
            GetFavorites();
        }

        private async void GetFavorites()
        {
            await Task.Factory.StartNew(async () =>
            {
                var result = await _dependencyContainer.Client.GetFavorites();
                Device.BeginInvokeOnMainThread(() =>
                {
                    ActivityIndicator.IsRunning = false;
                    ActivityIndicator.IsVisible = false;
                    // The checks run left to right, so each later one dereferences only values
                    // already found to be non-null.
                    if (result == null || !result.WasSuccessful || result.Response == null || result.Response.list == null)
                    {
                        return;
                    }
                    if (!ValidResponseChecker.Check(result.Response.valid, result.Response.text))
                    {
                        return;
                    }
                    // ToList builds the row list once, and the list view binds to that fixed list.
                    listView.ItemsSource = result.Response.list.Select(c => new CompanyListModel(c)).ToList();
                });
            });
        }

        private void listView_OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            var item = e.ItemData as CompanyListModel;
            // Seat, status code and CID come from the row's CompanyObject, and the last argument
            // is false.
            Navigation.PushAsync(new CompanyPage(_dependencyContainer, item.Name, item.CompanyObject.Szekhely,
                item.CompanyObject.AllapotKod, item.CompanyObject.CID, false));
        }
    }
}
