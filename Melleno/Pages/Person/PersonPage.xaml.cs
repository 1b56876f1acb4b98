/*
 * Shows a person's page with a network view from which the user can jump to other people or
 * companies. The constructor resets the shared settings view models, stores the instance in a
 * static field, subscribes to the ReloadKapcsHalo message and binds the header. The first
 * OnAppearing records the person in PersonHistory, notifies the search page and builds the view on
 * the main thread. WebView navigations containing jumprd or jumpds, and taps on path entries,
 * become server lookups whose first match replaces this page. KapcsHaloHistoryViewModel.List is
 * static, so the jump path is shared by every page that loads one.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Melleno.Resx;
using Melleno.Views;
using System;
using System.Threading.Tasks;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfNavigationDrawer.XForms;
using Melleno.Models;

namespace Melleno.Pages.Person
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonPage : ContentPage
    {
        DependencyContainer _dependencyContainer;
        PersonListModel _person;
        /// <summary>
        /// Set to the most recently constructed PersonPage.
        /// </summary>
        public static PersonPage myPersonPage;
        /// <summary>
        /// Together with KapcsHaloContent, handed to KapcsHaloFullScreen by the fullscreen button.
        /// </summary>
        string KapcsHaloBaseUrl;
        string KapcsHaloContent;

        public PersonPage(DependencyContainer dependencyContainer, PersonListModel person)
        {
            _dependencyContainer = dependencyContainer;
            _person = person;
            // Both settings view models are replaced with fresh instances, so GetKapcsHalo starts
            // from a new model via CompanyPage.KapcsHaloSettingsViewModelTemp instead of one left
            // by an earlier page.
            CompanyPage.KapcsHaloSettingsViewModelTemp = new Kapcsolati_halo_SettingsViewModel();

            Kapcsolati_halo_settings.viewModel = new Kapcsolati_halo_SettingsViewModel();

            myPersonPage = this;

            InitializeComponent();

            // Subscription and header binding come after InitializeComponent because
            // HeaderPersonInfo only exists once the XAML has loaded.
            RegisterMessages();

            HeaderPersonInfo.BindingContext = _person;
        }

        /// <summary>
        /// Becomes true on the first OnAppearing, so returning from a pushed page does not add
        /// history or rebuild the view again. Display-change events that arrive before then are
        /// ignored.
        /// </summary>
        bool pageLoaded = false;

        static bool ListeningForMainDisplayInfoChanged = false;

        protected override void OnAppearing()
        {
            if (pageLoaded)
                return;

            pageLoaded = true;

            PersonHistory.Add(_person, _dependencyContainer);

            // The search page instance from SearchPerson.mySearchPerson is used as the sender,
            // with an empty argument.
            MessagingCenter.Send(SearchPerson.mySearchPerson, "ShowPersonHistory", "");

            LoadContent();
        }

        /// <summary>
        /// On a display change the drawer is closed if it is open, then the view is rebuilt with
        /// reload set to true.
        /// </summary>
        private void OnMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            if (!pageLoaded)
                return;

            if (navigationDrawer.IsOpen)
                navigationDrawer.ToggleDrawer();

            ReloadKapcsHaloMenu();
        }

        private void RegisterMessages()
        {
            // Unsubscribing first keeps this instance from holding two handlers. A received
            // settings model rebuilds the view without the reload flag.
            MessagingCenter.Unsubscribe<PersonPage, Kapcsolati_halo_SettingsViewModel>(this, "ReloadKapcsHalo");
            MessagingCenter.Subscribe<PersonPage, Kapcsolati_halo_SettingsViewModel>(this, "ReloadKapcsHalo", (sender, arg) =>
            {
                GetKapcsHalo(arg, false);
            });
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            // A null Parent means the page has left its container. The message and the static
            // display event are then released, so the static event no longer refers to this page.
            if (Parent == null)
            {
                MessagingCenter.Unsubscribe<PersonPage, Kapcsolati_halo_SettingsViewModel>(this, "ReloadKapcsHalo");

                DeviceDisplay.MainDisplayInfoChanged -= OnMainDisplayInfoChanged;
            }
            else
            {
                DeviceDisplay.MainDisplayInfoChanged += OnMainDisplayInfoChanged;
            }
        }

        private void LoadContent()
        {
            // The background task only posts LoadKapcsHalo back to the main thread, so OnAppearing
            // returns before the view is built.
            Task.Factory.StartNew(async () =>
            {
                Device.BeginInvokeOnMainThread(() => LoadKapcsHalo());
            });
        }

        private void LoadKapcsHalo(bool reload = false)
        {
            GetKapcsHalo(CompanyPage.KapcsHaloSettingsViewModelTemp, reload);


            // The StyleId tag set here is what Settings checks before opening the settings page.
            SubmenuSettings.IsVisible = true;
            SubmenuSettings.StyleId = "Kapcsolati_halo";
            SubmenuSettingsLabel.Text = AppResources.KapcsHaloSettings;

            // An entry is added only when the path is empty or its last Id differs from this
            // person's. With a last Id of "42" and person ID 42, nothing is added, so reloads do
            // not duplicate the entry.
            if (KapcsHaloHistoryViewModel.List.Count <= 0 || KapcsHaloHistoryViewModel.List.Last().Id != _person.ID.ToString())
                KapcsHaloHistoryViewModel.List.Add(new KapcsHaloHistoryViewModel(_person.NameAndMothersName, "", 0, _person.ID.ToString()));
        }

        void SearchButtonClicked(object sender, EventArgs e)
        {
            DefaultHeaderLayout.IsVisible = false;
            SearchLayout.IsVisible = true;

            SearchEntry.Focus();
        }

        void Cancel(object sender, EventArgs e)
        {
            SearchLayout.IsVisible = false;
            DefaultHeaderLayout.IsVisible = true;
        }

        async void SearchEntry_OnCompleted(object sender, EventArgs e)
        {
            // The search is run with the entry's text as it stands when editing completes.
            await SearchCompany.QuickSearch(_dependencyContainer, Navigation, this, SearchEntry.Text, true);
        }

        void SubMenuButtonClicked(object sender, EventArgs e)
        {
            navigationDrawer.ToggleDrawer();
        }

        void MenuBackClicked(object sender, EventArgs e)
        {
            navigationDrawer.ToggleDrawer();
        }

        void Settings(object sender, EventArgs e)
        {
            navigationDrawer.ToggleDrawer();
            // The settings page opens only when LoadKapcsHalo has tagged the submenu. It receives
            // "person" as its second argument.
            if (SubmenuSettings.StyleId == "Kapcsolati_halo")
                Navigation.PushAsync(new Kapcsolati_halo_settings(_dependencyContainer, "person"));
        }

        /// <summary>
        /// A value of -1 for either number means the default from Constants is used. The model is
        /// stored in CompanyPage.KapcsHaloSettingsViewModelTemp, so later reloads and LoadKapcsHalo
        /// reuse it.
        /// </summary>
        private async void GetKapcsHalo(Kapcsolati_halo_SettingsViewModel model, bool reload = false, int dismissoverParam = -1, int omitaddressconnectionsoverParam = -1, string fileNameParam = "")
        {
            if (dismissoverParam == -1)
                dismissoverParam = Constants.Dismissover;
            if (omitaddressconnectionsoverParam == -1)
                omitaddressconnectionsoverParam = Constants.Omitaddressconnectionsover;

            CompanyPage.KapcsHaloSettingsViewModelTemp = model;
            GetKapcsHaloFromUrl(model, reload, dismissoverParam, omitaddressconnectionsoverParam, fileNameParam);

            await Task.Factory.StartNew(async () =>
            {
                var fileName = "kapcsHalo_" + _person.ID + "_" + model.GetName() + "_" + dismissoverParam.ToString() + "_" + omitaddressconnectionsoverParam.ToString();

                // Without an explicit name, the cache key joins person ID, model name and both
                // numbers. For example, ID 42 with values 5 and 10 gives
                // "kapcsHalo_42_<name>_5_10".
                if (fileNameParam == "")
                    fileName = "kapcsHalo_" + _person.ID + "_" + model.GetName() + "_" + dismissoverParam.ToString() + "_" + omitaddressconnectionsoverParam.ToString();
                else
                    fileName = fileNameParam;

                var content = Task.Factory.StartNew(() =>
                {
                    // On reload only the first LoadCompanyData call is made. Otherwise a null
                    // result falls back to the call with true.
                    if (reload)
                        return _dependencyContainer.LocalStorage.LoadCompanyData(fileName);
                    else
                        return _dependencyContainer.LocalStorage.LoadCompanyData(fileName) ??
                                _dependencyContainer.LocalStorage.LoadCompanyData(fileName, true);
                });
            });
        }

        private void KapcsHaloWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Every navigation URL is logged before it is inspected.
            _dependencyContainer.LoggerClass.LogInfo(e.Url);

            var webView = sender as Xamarin.Forms.WebView;

            if (e.Url.Contains("jumprd"))
            {
                webView.IsVisible = false;

                // The id is everything after the first seven characters of the URL. The WebView is
                // hidden first, so it stays hidden while the lookup runs.
                var nodeId = e.Url.Substring(7);

                LoadKapcsHalo(nodeId);
                return;
            }

            if (e.Url.Contains("jumpds"))
            {
                webView.IsVisible = false;

                var companyId = e.Url.Substring(7);

                // The company is looked up with a one-result quick search that includes
                // megszuntcegekis. Only when an exact list with at least one entry comes back is
                // this page popped and a CompanyPage pushed, on the main thread. RovidNev serves
                // as the title unless it is null or empty, in which case HosszuNev is used.
                Task.Factory.StartNew(async () =>
                {
                    var quickSearchResponse = await _dependencyContainer.Client.QuickSearch(new QuickSearchRequest()
                    {
                        cegnev = companyId,
                        maxcount = 1, megszuntcegekis = true
                    });

                    var resultList = quickSearchResponse.Response?.exact;

                    if (quickSearchResponse.WasSuccessful &&
                        resultList != null && resultList.list != null &&
                        resultList.list.Count > 0)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Navigation.PopAsync();
                            Navigation.PushAsync(new CompanyPage(_dependencyContainer, resultList.list[0].RovidNev != null && resultList.list[0].RovidNev != "" ? resultList.list[0].RovidNev : resultList.list[0].HosszuNev, resultList.list[0].Szekhely, resultList.list[0].AllapotKod, companyId));
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Routes a node id taken from a jump URL or a path entry. Ids that do not parse as long
        /// are ignored. Above 80000000 the id goes to a company quick search, otherwise to a person
        /// lookup; for example 80000001 searches companies and 80000000 searches people.
        /// </summary>
        private void LoadKapcsHalo(string nodeId)
        {
            long numericId;

            if (long.TryParse(nodeId, out numericId))
            {
                if (numericId > 80000000)
                {
                    Task.Factory.StartNew(async () =>
                    {
                        var quickSearchResponse = await _dependencyContainer.Client.QuickSearch(new QuickSearchRequest()
                        {
                            cegnev = nodeId,
                            maxcount = 1,
                            megszuntcegekis = true
                        });

                        var resultList = quickSearchResponse.Response?.exact;

                        if (quickSearchResponse.WasSuccessful &&
                            resultList != null && resultList.list != null &&
                            resultList.list.Count > 0)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Navigation.PopAsync();
                                Navigation.PushAsync(new CompanyPage(_dependencyContainer, resultList.list[0].RovidNev != null && resultList.list[0].RovidNev != "" ? resultList.list[0].RovidNev : resultList.list[0].HosszuNev, resultList.list[0].Szekhely, resultList.list[0].AllapotKod, nodeId, true));
                            });
                        }
                    });
                }
                else
                {
                    Task.Factory.StartNew(async () =>
                    {
                        var response = await _dependencyContainer.Client.PersonList(new PersonListRequest()
                        {
                            startindex = 0,
                            maxcount = 1,
                            name = nodeId
                        });

                        if (response.WasSuccessful &&
                            response.Response != null &&
                            response.Response.list != null)
                        {
                            // When ValidResponseChecker.Check returns false, the lookup stops here
                            // and the page stays as it is.
                            if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, ActivityIndicator))
                                return;

                            if (response.Response.list.Count > 0)
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Navigation.PopAsync();
                                    // The first person found replaces this page. The new page
                                    // builds its own view and appends itself to the shared path.
                                    Navigation.PushAsync(new PersonPage(_dependencyContainer, new PersonListModel(response.Response.list[0], response.Response.turnover_year)));
                                });
                            }
                        }
                    });
                }
            }
        }

        private void KapcsHaloHistoryClicked(object sender, EventArgs e)
        {
            // Toggles the path panel, switching its label and button glyph.
            if (KapcsHaloHistoryListLayout.IsVisible)
            {
                KapcsHaloHistoryListLayout.IsVisible = false;
                KapcsHaloMenuText.Text = AppResources.ShowPath;
                KapcsHaloMenuButton.Text = "\uf140";
            }
            else
            {
                KapcsHaloHistoryListLayout.IsVisible = true;
                KapcsHaloMenuText.Text = AppResources.CancelSmall;
                KapcsHaloMenuButton.Text = "\uf143";
                // The item template is rebuilt on each opening.
                BindableLayout.SetItemTemplate(KapcsHaloHistoryList, CreateKapcsHaloItemTemplate());
                // Only the last eight entries are shown: with 11 entries Skip(3) leaves entries 4
                // to 11, and with 5 entries Skip(0) shows all of them.
                BindableLayout.SetItemsSource(KapcsHaloHistoryList, KapcsHaloHistoryViewModel.List.Skip(Math.Max(0, KapcsHaloHistoryViewModel.List.Count() - 8)));
            }
        }

        private void KapcsHaloItemClicked(object sender, EventArgs e)
        {
            var grid = sender as Grid;

            // The tapped entry is read from the CommandParameter of the grid's first gesture
            // recognizer, then routed like a WebView jump, so picking an entry replaces this page.
            var tap = (TapGestureRecognizer)grid.GestureRecognizers[0];

            var item = tap.CommandParameter as KapcsHaloHistoryViewModel;

            LoadKapcsHalo(item.Id);
        }

        private void KapcsHaloFullscreen_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new KapcsHaloFullScreen(_dependencyContainer, KapcsHaloContent, KapcsHaloBaseUrl));
        }

        void ReloadKapcsHaloMenu()
        {
            // Rebuilds the view with reload set to true, which skips the fallback cache read in
            // GetKapcsHalo.
            LoadKapcsHalo(true);
        }

        private void GoPremium()
        {
            Navigation.PushAsync(new PremiumPromotionPage(_dependencyContainer));
        }
    }
}
