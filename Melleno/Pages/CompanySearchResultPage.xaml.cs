/*
 * Shows the first page of a company search and loads further pages as the user scrolls to the
 * bottom. The constructor stores the initial result list, the phrase and the total count.
 * OnAppearing, on its first run only, wraps the results as CompanyListModel rows and hooks the
 * list's scroll events. ScrollRows_Changed calls LoadMore when the last row comes into view, and
 * LoadMore fetches the next page on a background task, through QuickSearch for premium users or
 * Light for others, then appends the rows on the main thread. Taps open the company page, and the
 * header buttons switch to a new search.
 */
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Melleno.Resx;
using Syncfusion.GridCommon.ScrollAxis;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanySearchResultPage : ContentPage
    {
        /// <summary>
        /// Rows shown by the list; LoadMore appends to it from the main thread.
        /// </summary>
        ObservableCollection<CompanyListModel> companyResultItemSource;
        DependencyContainer _dependencyContainer;
        /// <summary>
        /// First page of results as handed to the constructor; it is read only when OnAppearing
        /// builds the rows.
        /// </summary>
        List<ListaElem> _companyResultList = new List<ListaElem>();
        string _searchPhrase;

        /// <summary>
        /// Total hit count reported by the server; LoadMore stops once the row count reaches it.
        /// </summary>
        int? _total_found;

        private Syncfusion.ListView.XForms.VisualContainer visualContainer;
        bool loadMoreTriggered;

        /// <summary>
        /// Start index of the most recently fetched page, 0 for the first page.
        /// </summary>
        int currentIndex;

        /// <summary>
        /// Number of items in the most recently fetched page; added to currentIndex to get the next
        /// start index.
        /// </summary>
        int lastPageSize;

        /// <summary>
        /// Set on first appearance so that coming back from a pushed page does not rebuild the rows
        /// or subscribe the scroll handler a second time.
        /// </summary>
        bool pageLoaded = false;

        public CompanySearchResultPage(DependencyContainer dependencyContainer, CegLista cegLista, string searchPhrase)
        {
            Analytics.SetCurrentScreen("Cég keresés találatok");
            Analytics.LogEvent("PageLoaded");
            _dependencyContainer = dependencyContainer;
            _companyResultList = cegLista.list;
            _searchPhrase = searchPhrase;
            lastPageSize = cegLista.list.Count;
            _total_found = cegLista.total_found;
            InitializeComponent();

            // The header shows the localized label followed by the phrase in quotes.
            ResultsLabel.Text = AppResources.Results + ": \"" + _searchPhrase + "\"";

            try
            {
                ResultsCount.Text = cegLista.total_found.ToString() + " " + AppResources.Result;
            }
            catch (Exception)
            {

            }


            LightFooterLayout.BindingContext = App.CurrentUser;

            PremiumButton.IsVisible = PremiumHider.IsVisible();

            // When PremiumHider hides the premium button, the general text is blanked and the iOS
            // text is swapped in.
            if (!PremiumHider.IsVisible())
            {
                PremiumText.Text = "";
                PremiumTextIos.Text = AppResources.ForFurtherDatePleaseLogin2iOS;
            }
        }

        protected override void OnAppearing()
        {
            if (pageLoaded)
            {
                return;
            }

            pageLoaded = true;
            SearchEntry.Text = _searchPhrase;

            // The Syncfusion visual container exposes the scroll row model whose Changed event
            // drives paging.
            visualContainer = listViewCompanyResult.GetVisualContainer();

            visualContainer.ScrollRows.Changed += ScrollRows_Changed;

            companyResultItemSource = new ObservableCollection<CompanyListModel>();
            foreach (ListaElem cec in _companyResultList)
            {
                companyResultItemSource.Add(new CompanyListModel(cec));
            }

            if (App.CurrentUser.IsPremium)
            {
                listViewCompanyResult.ItemsSource = companyResultItemSource;
            }
            else
            {
                // Non-premium users get at most Constants.MaxLightClientNumber rows from the
                // collected results.
                listViewCompanyResult.ItemsSource = companyResultItemSource.Take(Constants.MaxLightClientNumber);
            }

        }



        private void ScrollRows_Changed(object sender, ScrollChangedEventArgs e)
        {
            // Index of the last body line currently visible in the viewport.
            int rowIndex = visualContainer.ScrollRows.LastBodyVisibleLineIndex;

            // A header or footer counts as a row only when it exists and is not sticky. For
            // example, 20 items with a non-sticky footer and no header give 21 rows, so reaching
            // index 20 triggers a load.
            int headerCount = (listViewCompanyResult.HeaderTemplate == null || listViewCompanyResult.IsStickyHeader) ? 0 : 1;
            int footerCount = (listViewCompanyResult.FooterTemplate == null || listViewCompanyResult.IsStickyFooter) ? 0 : 1;
            int totalRows = listViewCompanyResult.DataSource.DisplayItems.Count + headerCount + footerCount;
            if (rowIndex == totalRows - 1)
            {
                // loadMoreTriggered keeps one load per arrival at the end; it resets only after
                // scrolling away from the last row, so resting on the final row does not repeat
                // requests.
                if (loadMoreTriggered == false)
                {
                    loadMoreTriggered = true;
                    LoadMore();
                }
            }
            else
            {
                loadMoreTriggered = false;
            }
        }

        void LoadMore()
        {
            // When _total_found is null, the lifted comparison is false, so loading goes on.
            if (companyResultItemSource.Count >= _total_found)
            {
                return;
            }

            // Runs the request off the UI thread; changes to the collection are sent back through
            // Device.BeginInvokeOnMainThread.
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    // The next page starts right after the last one. A first page of 20 from the
                    // constructor gives 0 + 20 = 20; if that page returns 20 items, the next call
                    // starts at 40.
                    int startIndex = currentIndex + lastPageSize;

                    bool wasSuccessful = false;

                    CegLista resultList = null;

                    bool? isValid = true;

                    string text = "";

                    // Premium users page through QuickSearch with Constants.CompanySearchMaxCount
                    // per page; others use the Light request with Constants.MaxLightClientNumber
                    // per page and a device id.
                    if (App.CurrentUser.IsPremium)
                    {
                        var quickSearchResult = await _dependencyContainer.Client.QuickSearch(new QuickSearchRequest
                        {
                            cegnev = _searchPhrase,
                            maxcount = Constants.CompanySearchMaxCount,
                            startindex = startIndex
                        });

                        resultList = quickSearchResult.Response.exact;
                        wasSuccessful = quickSearchResult.WasSuccessful;
                        text = quickSearchResult.Response.text;
                        isValid = quickSearchResult.Response.valid;

                    }
                    else
                    {
                        var lightResult = await _dependencyContainer.Client.Light(new LightRequest
                        {
                            version = Constants.AppVersion,
                            deviceid = new DeviceId().GetId(),
                            name = _searchPhrase,
                            maxcount = Constants.MaxLightClientNumber,
                            startindex = startIndex
                        });

                        resultList = lightResult.Response.exact;
                        wasSuccessful = lightResult.WasSuccessful;
                        text = lightResult.Response.text;
                        isValid = lightResult.Response.valid;
                    }

                    // A successful call whose response ValidResponseChecker rejects ends the load
                    // without touching the paging state.
                    if (wasSuccessful && !ValidResponseChecker.Check(isValid, text, null))
                    {
                        return;
                    }

                    // Paging state advances only for a successful response that carries a list, so
                    // after a failed call the same start index is requested the next time the end
                    // is reached.
                    if (wasSuccessful && resultList != null && resultList.list != null)
                    {
                        // Updated on the background thread before the rows are queued, so a load
                        // triggered in the meantime already uses the new start.
                        currentIndex = startIndex;
                        this.lastPageSize = resultList.list.Count;

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            foreach (var elem in resultList.list)
                            {
                                companyResultItemSource.Add(new CompanyListModel(elem));
                            }
                            return;
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            return;
                        });
                    }
                }
                catch (System.Exception ex)
                {
                    // Errors are only logged with their stack trace; no rows are added.
                    _dependencyContainer.LoggerClass.LogError("********Error in companyresult load more " + ex.StackTrace);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        return;
                    });
                }
            });

        }

        void listViewCompanyResult_OnItemTapped(System.Object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // ItemData is cast to CompanyListModel; its CompanyObject supplies Szekhely,
            // AllapotKod and CID for the detail page.
            var item = e.ItemData as CompanyListModel;
            Navigation.PushAsync(new CompanyPage(_dependencyContainer, item.Name, item.CompanyObject.Szekhely,
                item.CompanyObject.AllapotKod, item.CompanyObject.CID, false));
        }

        void PremiumClicked(System.Object sender, System.EventArgs e)
        {
            // The promotion page is inserted beneath this one and then this page is popped, so it
            // takes this page's place and Back from it skips the search results.
            Navigation.InsertPageBefore(new PremiumPromotionPage(_dependencyContainer), this);
            Navigation.PopAsync();
        }

        void LoginClicked(System.Object sender, System.EventArgs e)
        {
            // Same replacement as in PremiumClicked, here with the login page.
            Navigation.InsertPageBefore(new LoginPage(_dependencyContainer, false, false), this);
            Navigation.PopAsync();
        }

        void SearchButtonClicked(System.Object sender, System.EventArgs e)
        {
            // Swaps the default header for the search bar and puts focus in the entry.
            DefaultHeaderLayout.IsVisible = false;
            SearchLayout.IsVisible = true;
            SearchEntry.Focus();
        }

        void Cancel(System.Object sender, System.EventArgs e)
        {
            // Restores the default header without running a search.
            SearchLayout.IsVisible = false;
            DefaultHeaderLayout.IsVisible = true;
        }

        async void SearchEntry_OnCompleted(System.Object sender, System.EventArgs e)
        {
            // Starts a new quick search with the entry text through the shared SearchCompany
            // helper.
            await SearchCompany.QuickSearch(_dependencyContainer, Navigation, this, SearchEntry.Text, true);
        }

        async void ClostLightFooterLayout(System.Object sender, System.EventArgs e)
        {
            // Fades out over 250 ms, then hides the footer so it no longer takes space or taps.
            await LightFooterLayout.FadeTo(0, 250);
            LightFooterLayout.IsVisible = false;
        }
    }
}
