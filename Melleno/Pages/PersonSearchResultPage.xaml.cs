/*
 * Shows a person search result list and loads further pages as the user scrolls to its bottom. The
 * constructor takes the first page plus the search criteria, and OnAppearing builds the bound
 * collection once. The scroll handler calls LoadMore, which requests the next page with the same
 * criteria on a background task and appends the rows on the main thread. Tapping a row's company
 * or person opens the matching detail page, and the header can be swapped for a quick-search
 * entry.
 */
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Melleno.Resx;
using Newtonsoft.Json;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonSearchResultPage : ContentPage
    {
        /// <summary>
        /// Rows bound to listView; it stays null until the first OnAppearing, so LoadMore and the
        /// scroll handler depend on that call having run.
        /// </summary>
        ObservableCollection<PersonListModel> personListItemSource;
        private readonly DependencyContainer _dependencyContainer;
        private List<PersonElement> personList;
        private PersonListResponse _personListResponse;
        private string _searchPhrase;
        private VisualContainer visualContainer;
        /// <summary>
        /// Edge flag: set when the bottom is reached and cleared when the view scrolls away, so
        /// each arrival at the bottom starts at most one LoadMore.
        /// </summary>
        private bool loadMoreTriggered;
        /// <summary>
        /// currentIndex is the start offset of the last page requested; lastPageSize is the
        /// size of the last page received.
        /// </summary>
        int currentIndex = 0;
        /// <summary>
        /// Example: a first page of 20 rows gives currentIndex 0 and lastPageSize 20, so the next
        /// request starts at 20; if it returns 20 more, the following one starts at 40.
        /// </summary>
        int lastPageSize = 0;
        private string _name;
        private string _address;
        private string _birthDate;
        private string _mothersName;
        /// <summary>
        /// Keeps OnAppearing from rebuilding the list or attaching a second Scrolled handler when
        /// the page reappears after a detail page is popped.
        /// </summary>
        private bool pageLoaded = false;
        /// <summary>
        /// Total reported by the server, used by LoadMore as the stop condition.
        /// </summary>
        private int? _total_found = 0;


        public PersonSearchResultPage(DependencyContainer dependencyContainer, PersonListResponse personListResponse, string searchPhrase, string name, string address, string birthDate, string mothersName)
        {
            Analytics.SetCurrentScreen("Személy keresés találatok");
            Analytics.LogEvent("PageLoaded");

            _dependencyContainer = dependencyContainer;
            personList = personListResponse.list;
            _personListResponse = personListResponse;
            _searchPhrase = searchPhrase;
            _name = name;
            _address = address;
            _birthDate = birthDate;
            _mothersName = mothersName;
            InitializeComponent();
            // The first page counts as offset 0 with its own size, so the first LoadMore starts
            // right after it.
            lastPageSize = personListResponse.list.Count;
            ResultsLabel.Text = AppResources.Results + ": \"" + searchPhrase + "\"";
            ResultsCount.Text = personListResponse.total_found.ToString() + " " + AppResources.Result;

            _total_found = personListResponse.total_found;
        }

        protected override void OnAppearing()
        {
            if (!pageLoaded)
            {
                pageLoaded = true;
                SearchEntry.Text = _searchPhrase;
                personListItemSource = new ObservableCollection<PersonListModel>();

                foreach (PersonElement element in personList)
                {
                    personListItemSource.Add(new PersonListModel(element, _personListResponse.turnover_year));
                }

                BindableLayout.SetItemsSource(listView, personListItemSource);
                PersonListScrollView.Scrolled += new EventHandler<ScrolledEventArgs>(PersonListScrollView_Scrolled);
                listView.IsVisible = true;
            }
        }

        private void PersonListScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            ScrollView scrollView = sender as ScrollView;

            // ContentSize.Height minus Height is the largest scroll offset; with content 2000 and
            // a viewport of 800 that is 1200, so this fires once ScrollY reaches 1199, a one-unit
            // tolerance.
            if (scrollView.ContentSize.Height - scrollView.Height <= ((e.ScrollY + 1)))
            {
                if (!loadMoreTriggered)
                {
                    LoadMore();
                    // LoadMore returns as soon as the task is started, so the flag is set before
                    // any response arrives.
                    loadMoreTriggered = true;
                }
            }
            else
            {
                loadMoreTriggered = false;
            }
        }

        private void LoadMore()
        {
            // If _total_found is null the lifted comparison is false, so paging continues until
            // the server returns an empty or failed page.
            if (personListItemSource.Count >= _total_found)
            {
                return;
            }

            ActivityIndicator.IsVisible = true;

            // The request runs off the UI thread; currentIndex and lastPageSize are written here,
            // while the collection is only changed inside BeginInvokeOnMainThread.
            Task.Factory.StartNew(async () =>
            {
                int startIndex = currentIndex + lastPageSize;

                // Users for whom IsNotPremium is true request pages of a different size.
                int count = Constants.PersonSearchMaxCount;

                if (App.CurrentUser.IsNotPremium)
                {
                    count = Constants.MaxLightClientNumber;
                }

                var response = await _dependencyContainer.Client.PersonList(new PersonListRequest()
                {
                    startindex = startIndex,
                    maxcount = count,
                    name = _name,
                    mothersname = _mothersName,
                    birthday = _birthDate,
                    address_city = _address,
                });

                // On a failed call or a null list the offsets stay unchanged, so the next arrival
                // at the bottom requests the same start index again.
                if (response.WasSuccessful && response.Response.list != null)
                {
                    // When the check fails, the indicator is hidden and the offsets are left as
                    // they were.
                    if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, ActivityIndicator))
                    {
                        Device.BeginInvokeOnMainThread(() => ActivityIndicator.IsVisible = false);
                        return;
                    }

                    // The offsets advance before the rows are appended, so the next start index is
                    // startIndex plus the size of this page.
                    currentIndex = startIndex;
                    lastPageSize = response.Response.list.Count;
                    // The collection is bound to the layout, so it is changed on the main thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        foreach (PersonElement element in response.Response.list)
                        {
                            personListItemSource.Add(new PersonListModel(element, response.Response.turnover_year));
                        }
                        ActivityIndicator.IsVisible = false;
                    });
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() => ActivityIndicator.IsVisible = false);
                }
            });
        }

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
            // The search is handed off to SearchCompany.QuickSearch with the entry text, the
            // navigation stack and this page.
            await SearchCompany.QuickSearch(_dependencyContainer, Navigation, this, SearchEntry.Text, true);
        }

        private void CompanyClicked(object sender, System.EventArgs e)
        {
            // The row model is read from the CommandParameter of the tapped StackLayout's first
            // gesture recognizer, so each row layout must keep a TapGestureRecognizer bound to its
            // PersonListModel in first place.
            PersonListModel personListModel = (((sender as StackLayout).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as PersonListModel);
            // The company ID is converted to a string to open the company page for this person's
            // company.
            Navigation.PushAsync(new CompanyPage(_dependencyContainer, personListModel.CompanyName, personListModel.CompanyAddress, -1, personListModel.PersonObject.Company.ID.ToString(), false));
        }

        private void PersonClicked(object sender, System.EventArgs e)
        {
            PersonListModel personListModel = (((sender as StackLayout).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as PersonListModel);
            // The whole row model is passed on to the person page.
            Navigation.PushAsync(new Person.PersonPage(_dependencyContainer, personListModel));
        }
    }
}
