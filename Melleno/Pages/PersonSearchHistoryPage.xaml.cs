/*
 * A Xamarin.Forms page that lists person search history and lets the user open a listed company or
 * person, or run a quick company search. The constructor logs analytics, binds the list layout to
 * the shared PersonHistoryViewModel.List, then calls PersonHistory.GetList with the dependency
 * container. The header switches between a default layout and a search entry.
 */
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Melleno.Pages.Person;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonSearchHistoryPage : ContentPage
    {
        private DependencyContainer _dependencyContainer;
        private ObservableCollection<CompanyListModel> itemSource;

        public PersonSearchHistoryPage(DependencyContainer dependencyContainer)
        {
            Analytics.SetCurrentScreen("Személy keresés előzmények");
            Analytics.LogEvent("PageLoaded");

            InitializeComponent();
            _dependencyContainer = dependencyContainer;

            // The layout is bound to the shared list before GetList runs.
            BindableLayout.SetItemsSource(listView, PersonHistoryViewModel.List);
            PersonHistory.GetList(_dependencyContainer);
        }

        private void SearchButtonClicked(object sender, EventArgs e)
        {
            DefaultHeaderLayout.IsVisible = false;
            SearchLayout.IsVisible = true;
            // Focusing the entry opens the keyboard straight away.
            SearchEntry.Focus();
        }

        private void Cancel(object sender, EventArgs e)
        {
            SearchLayout.IsVisible = false;
            DefaultHeaderLayout.IsVisible = true;
        }

        private async void SearchEntry_OnCompleted(object sender, EventArgs e)
        {
            await SearchCompany.QuickSearch(_dependencyContainer, Navigation, this, SearchEntry.Text, true);
            // The default header comes back only after the quick search has been awaited.
            SearchLayout.IsVisible = false;
            DefaultHeaderLayout.IsVisible = true;
        }

        private void CompanyClicked(object sender, EventArgs e)
        {
            // The sender must be a StackLayout whose first gesture recognizer is a
            // TapGestureRecognizer carrying a PersonListModel, or a cast or null access will
            // throw.
            var personModel = ((sender as StackLayout).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as PersonListModel;
            // The company ID comes from the person's linked company object.
            Navigation.PushAsync(new CompanyPage(_dependencyContainer, personModel.CompanyName, personModel.CompanyAddress, -1, personModel.PersonObject.Company.ID.ToString(), false));
        }

        private void PersonClicked(object sender, EventArgs e)
        {
            var personModel = ((sender as StackLayout).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as PersonListModel;
            Navigation.PushAsync(new PersonPage(_dependencyContainer, personModel));
        }
    }
}
