/*
 * Code-behind for the main search page, which offers a company search box that needs at least
 * three characters, a person-search tab built on demand, a company search history list and a
 * slide-in menu. The constructor stores the instance in a static field and subscribes to named
 * MessagingCenter messages, and OnParentSet drops those subscriptions when the page loses its
 * parent. OnAppearing refreshes the header and test-mode colour on every appearance, but runs the
 * setup (binding contexts, history list, deferred tab) only the first time, guarded by pageLoaded.
 * A search runs on a background task. It may first push a marketing message page, then opens
 * either a company page (one hit) or a result list (several hits), placing that page beneath the
 * marketing page when the marketing page is on the stack. Work started off the UI thread returns
 * to it through Device.BeginInvokeOnMainThread before it touches views or navigation.
 */
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Melleno.Resx;
using Melleno.Views;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.TabView;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainSearchPage : ContentPage
    {
        private readonly DependencyContainer _dependencyContainer;
        /// <summary>
        /// Assigned in the constructor, so it refers to the most recently constructed page.
        /// </summary>
        public static MainSearchPage MyMainSearchPage;
        /// <summary>
        /// Created only in the first-appearance setup of OnAppearing, so it is null until the page
        /// has appeared once. DetailedSearchClicked and ClearSearchInputClicked both use this same
        /// instance.
        /// </summary>
        private SearchCompanyInputParameterModel searchCompanyModel;
        /// <summary>
        /// Static alias of SearchEntry, assigned during the first OnAppearing and null before that.
        /// </summary>
        public static Entry CompanySearchEntry;
        /// <summary>
        /// Guards the setup in OnAppearing so it runs once per page instance.
        /// </summary>
        private bool pageLoaded = false;
        public bool ReturnedFromMarketingPage = true;

        public MainSearchPage(DependencyContainer dependencyContainer)
        {
            InitializeComponent();
            _dependencyContainer = dependencyContainer;
            MyMainSearchPage = this;
            // Subscriptions are made at construction, so they are active before the page first
            // appears.
            RegisterMessages();
            // When PremiumHider reports false, the premium button is hidden and the history login
            // prompt switches to its alternative text.
            PremiumButton.IsVisible = PremiumHider.IsVisible();
            if (!PremiumHider.IsVisible())
            {
                ToShowCompanySearchHistoryLogInLabel.Text = AppResources.ToShowCompanySearchHistoryLogInPremiumIsHidden;
            }
        }

        protected override void OnAppearing()
        {
            Analytics.SetCurrentScreen("Kezdőoldal");
            Analytics.LogEvent("PageLoaded");
            // Placed before the pageLoaded guard, so the header follows the current IsPremium
            // value each time the page reappears.
            if (!App.CurrentUser.IsPremium)
            {
                HomepageHeaderText.Text = AppResources.HomepageHeaderLightText;
            }
            else
            {
                HomepageHeaderText.Text = AppResources.Homepage;
            }

            // Nothing in this class resets the colour, so once test mode turns it red it stays red
            // for the life of this page.
            if (App.CurrentUser.IsInTestMode)
            {
                BackgroundColor = Color.Red;
            }

            // Everything below runs only on the first appearance.
            if (pageLoaded)
            {
                return;
            }

            pageLoaded = true;

            SlideInMenuHeader._dependencyContainer = _dependencyContainer;
            SlideInMenuContent._dependencyContainer = _dependencyContainer;
            searchCompanyModel = new SearchCompanyInputParameterModel();
            // The entry starts with the display text of the freshly created search model.
            CompanySearchEntry = SearchEntry;
            CompanySearchEntry.Text = searchCompanyModel.DisplaySearchCompanyData;
            GoToLoginLayout.BindingContext = App.CurrentUser;
            SearchCompanyLayout.BindingContext = App.CurrentUser;
            // The list gets its template and its source, CompanyHistoryViewModel.ShortList, before
            // GetHistory starts its background load.
            listViewCompanyHistory.ItemTemplate = loadDataTemplate();
            listViewCompanyHistory.ItemsSource = CompanyHistoryViewModel.ShortList;
            GetHistory();
            AddTab();

            // Comes after the guard, so SessionStarted is logged once per page instance rather
            // than on every appearance.
            Analytics.LogEvent("SessionStarted", "Prémium", App.CurrentUser.IsPremium ? "igen" : "nem");
        }

        /// <summary>
        /// Builds the person-search tab 1250 ms after first appearance. The null check keeps it
        /// from replacing a tab that SfTabView_OnTabItemTapped already created when the user tapped
        /// first.
        /// </summary>
        private void AddTab()
        {
            Task.Factory.StartNew(async () =>
            {
                await Task.Delay(1250);
                if (SearchPersonTabItem.Content is null)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SearchPersonTabItem.Content = new SearchPerson(_dependencyContainer);
                    });
                }
            });
        }

        /// <summary>
        /// Loads the company history in the background. An empty list collapses the footer, header
        /// and divider. A non-empty list makes the history layout visible and fades it to full
        /// opacity over 250 ms.
        /// </summary>
        private void GetHistory()
        {
            Task.Factory.StartNew(async () =>
            {
                var list = await CompanyHistory.GetList(_dependencyContainer);
                if (list.Count < 1)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        listViewCompanyHistory.FooterSize = 0;
                        CompanySearchHistoryHeader.IsVisible = false;
                        CompanySearchHistoryDivider.IsVisible = false;
                    });
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        listViewCompanyHistoryLayout.IsVisible = true;
                        listViewCompanyHistoryLayout.FadeTo(1, 250);
                    });
                }
            });
        }

        /// <summary>
        /// Exceptions from toggling the drawer are logged by message only and not rethrown.
        /// </summary>
        private void MenuButtonClicked(object sender, EventArgs e)
        {
            try
            {
                SlideInMenu.ToggleDrawer();
            }
            catch (Exception ex)
            {
                _dependencyContainer.LoggerClass.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Registers the messages.
        /// </summary>
        private void RegisterMessages()
        {
            // Each subscription is preceded by an Unsubscribe for the same sender type and message
            // name, so registering again does not attach a second handler. Only messages sent with
            // a MainSearchPage sender and a string argument reach these handlers.
            MessagingCenter.Unsubscribe<MainSearchPage, string>(this, "ToggleMenu");
            MessagingCenter.Subscribe<MainSearchPage, string>(this, "ToggleMenu", (sender, arg) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        SlideInMenu.ToggleDrawer();
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError(ex.Message);
                    }
                });
            });

            MessagingCenter.Unsubscribe<MainSearchPage, string>(this, "ShowError");
            // The message argument becomes the body of the error alert.
            MessagingCenter.Subscribe<MainSearchPage, string>(this, "ShowError", (sender, arg) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        ShowAlert.DisplayAlert(AppResources.ErrorMessage, arg, "OK");
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError(ex.Message);
                    }
                });
            });

            MessagingCenter.Unsubscribe<MainSearchPage, string>(this, "ShowCompanyHistory");
            // Acts only when the header is currently hidden. It restores the footer size of 40,
            // shows the header, divider and layout, and fades the layout in. Errors outside the
            // UI-thread block are swallowed.
            MessagingCenter.Subscribe<MainSearchPage, string>(this, "ShowCompanyHistory", (sender, arg) =>
            {
                try
                {
                    if (!CompanySearchHistoryHeader.IsVisible)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                listViewCompanyHistory.FooterSize = 40;
                                CompanySearchHistoryHeader.IsVisible = true;
                                CompanySearchHistoryDivider.IsVisible = true;
                                listViewCompanyHistoryLayout.IsVisible = true;
                                listViewCompanyHistoryLayout.FadeTo(1, 250);
                            }
                            catch (Exception ex)
                            {
                                _dependencyContainer.LoggerClass.LogError(ex.Message);
                            }
                        });
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            });

            MessagingCenter.Unsubscribe<MainSearchPage, string>(this, "HideCompanyHistory");
            // Reverses ShowCompanyHistory. Opacity is set straight to 0 so a later
            // ShowCompanyHistory fade to 1 animates from fully transparent.
            MessagingCenter.Subscribe<MainSearchPage, string>(this, "HideCompanyHistory", (sender, arg) =>
            {
                try
                {
                    if (CompanySearchHistoryHeader.IsVisible)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                listViewCompanyHistory.FooterSize = 0;
                                CompanySearchHistoryHeader.IsVisible = false;
                                CompanySearchHistoryDivider.IsVisible = false;
                                listViewCompanyHistoryLayout.IsVisible = false;
                                listViewCompanyHistoryLayout.Opacity = 0;
                            }
                            catch (Exception ex)
                            {
                                _dependencyContainer.LoggerClass.LogError(ex.Message);
                            }
                        });
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            });

            MessagingCenter.Unsubscribe<MainSearchPage, string>(this, "ShowLoginWithError");
            // The string argument is ignored. The login page opens with the two extra boolean
            // arguments instead of the plain constructor used by LoginClicked.
            MessagingCenter.Subscribe<MainSearchPage, string>(this, "ShowLoginWithError", (sender, arg) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        Navigation.PushAsync(new LoginPage(_dependencyContainer, false, true));
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError(ex.Message);
                    }
                });
            });
        }

        /// <summary>
        /// A null Parent means the page was removed from its container. The five messages
        /// unsubscribed here match the five subscribed in RegisterMessages. RegisterMessages is
        /// called only from the constructor, so the handlers are not restored if this page is given
        /// a parent again.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if(Parent is null)
            {
                MessagingCenter.Unsubscribe<MainSearchPage, string>(this, "ToggleMenu");
                MessagingCenter.Unsubscribe<MainSearchPage, string>(this, "HideCompanyHistory");
                MessagingCenter.Unsubscribe<MainSearchPage, string>(this, "ShowCompanyHistory");
                MessagingCenter.Unsubscribe<MainSearchPage, string>(this, "ShowError");
                MessagingCenter.Unsubscribe<MainSearchPage, string>(this, "ShowLoginWithError");
            }
        }

        /// <summary>
        /// Creates the person-search tab if the deferred AddTab has not done so yet. It then clears
        /// bold from every tab title and bolds only the tapped one.
        /// </summary>
        private void SfTabView_OnTabItemTapped(object sender, TabItemTappedEventArgs e)
        {
            if (SearchPersonTabItem.Content is null)
            {
                SearchPersonTabItem.Content = new SearchPerson(_dependencyContainer);
            }

            foreach (SfTabItem tabItem in tabView.Items)
            {
                tabItem.TitleFontAttributes = FontAttributes.None;
            }

            e.TabItem.TitleFontAttributes = FontAttributes.Bold;
        }

        private async void DetailedSearchClicked(object sender, EventArgs e)
        {
            // Passes the page's shared searchCompanyModel, which is still null if the page has
            // never appeared.
            await Navigation.PushAsync(new DetailedSearchCompanyPage(_dependencyContainer, searchCompanyModel));
        }

        private void SearchClicked(object sender, EventArgs e)
        {
            // Null text or fewer than three characters shows an alert and sends no request. For
            // example "ab" is rejected and "abc" goes ahead.
            if (SearchEntry.Text == null || SearchEntry.Text.Length < 3)
            {
                ShowAlert.DisplayAlert(AppResources.NotEnoughData, AppResources.TypeInAtLeastThreeCharacters, "OK");
                return;
            }

            NoResultLabel.IsVisible = false;
            SearchBusyIndicator.IsRunning = true;
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    // Captured by the later UI-thread closures, which use it to decide whether
                    // results are pushed or inserted beneath the marketing page.
                    Page MarketingPage = null;
                    // Asks for at most one message of type complist, tagged with the app's integer
                    // version.
                    var getMessagesResult = await _dependencyContainer.Client.GetMessages(new MessagesRequest
                    {
                        maxcount = 1,
                        type = new List<MessageType> { MessageType.complist },
                        version = Constants.AppVersionInt,
                    });
                    // A null, failed or empty-response result is only logged, and the search
                    // continues, so the marketing step never blocks the search.
                    if (getMessagesResult != null && getMessagesResult.WasSuccessful && getMessagesResult.Response != null)
                    {
                        _dependencyContainer.LoggerClass.LogInfo("GetMessages result:");
                        foreach (var i in getMessagesResult.Response)
                        {
                            _dependencyContainer.LoggerClass.LogInfo(i.title);
                        }
                        // Only the first returned message is used. The static flag on
                        // MarketingMessagePage is cleared before the push is queued on the UI
                        // thread.
                        if (getMessagesResult.Response.Count() > 0)
                        {
                            MarketingPage = new MarketingMessagePage(_dependencyContainer, getMessagesResult.Response.First());
                            MarketingMessagePage.ReturnedFromMarketingPage = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await this.Navigation.PushAsync(MarketingPage);
                            });
                        }
                    }
                    else
                    {
                        _dependencyContainer.LoggerClass.LogInfo("GetMessages error");
                    }

                    // The KapcsHaloHistoryViewModel list is emptied before every company search.
                    KapcsHaloHistoryViewModel.List.Clear();

                    // Premium users get QuickSearch, others get Light (see SearchCompany.Search);
                    // a failed call gives null.
                    var resultList = await SearchCompany.Search(_dependencyContainer, SearchEntry.Text);
                    
                    // A null result or a null list counts as a failure: an error is logged and the
                    // no-result label is shown.
                    if (resultList != null && resultList.list != null)
                    {
                        if (resultList.list.Count > 0)
                        {
                            // Waits 500 ms before queueing the navigation to the results.
                            await Task.Delay(500);
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                // A single hit skips the result list and opens the company page
                                // directly. The name is RovidNev when that is neither null nor
                                // empty, and HosszuNev otherwise.
                                if (resultList.list.Count == 1)
                                {
                                    var name = resultList.list[0].HosszuNev;
                                    if(resultList.list[0].RovidNev != null && resultList.list[0].RovidNev != "")
                                    {
                                        name = resultList.list[0].RovidNev;
                                    }
                                    // If the marketing page is on the navigation stack by the time
                                    // this runs, the company page is inserted beneath it. Closing
                                    // the marketing page then reveals the result. Otherwise the
                                    // company page is pushed on top.
                                    if(MarketingPage != null)
                                    {
                                        if (Navigation.NavigationStack.Any(x => x == MarketingPage))
                                        {
                                            Navigation.InsertPageBefore(new Pages.Company.CompanyPage(_dependencyContainer, name, resultList.list[0].Szekhely, resultList.list[0].AllapotKod, resultList.list[0].CID), MarketingPage);
                                            return;
                                        }
                                    }
                                    this.Navigation.PushAsync(new Pages.Company.CompanyPage(_dependencyContainer, name, resultList.list[0].Szekhely, resultList.list[0].AllapotKod, resultList.list[0].CID));
                                }
                                else
                                {
                                    // Several hits open CompanySearchResultPage with the full
                                    // result and the search text, using the same insert-or-push
                                    // rule as a single hit.
                                    if (MarketingPage != null)
                                    {
                                        if (Navigation.NavigationStack.Any(x => x == MarketingPage))
                                        {
                                            Navigation.InsertPageBefore(new CompanySearchResultPage(_dependencyContainer, resultList, SearchEntry.Text), MarketingPage);
                                            return;
                                        }
                                    }
                                    this.Navigation.PushAsync(new CompanySearchResultPage(_dependencyContainer, resultList, SearchEntry.Text));
                                }
                            });
                        }
                        else
                        {
                            // A successful search with zero hits only shows the no-result label.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                NoResultLabel.IsVisible = true;
                            });
                        }
                    }
                    else
                    {
                        _dependencyContainer.LoggerClass.LogError("QuickSearchRequest ERROR");
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            NoResultLabel.IsVisible = true;
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the marketing or search steps is logged by message and
                    // treated as no result.
                    _dependencyContainer.LoggerClass.LogError(ex.Message);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        NoResultLabel.IsVisible = true;
                    });
                }

                // Lies outside the try/catch, so the busy indicator stops after every outcome. The
                // early returns inside the navigation closures do not skip it, because they leave
                // only those closures.
                Device.BeginInvokeOnMainThread(() =>
                {
                    SearchBusyIndicator.IsRunning = false;
                });
            });
        }

        private async void CompanySearchHistoryClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new CompanySearchHistoryPage(_dependencyContainer));
        }

        private async void LoginClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new LoginPage(_dependencyContainer));
        }

        private async void PremiumClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new PremiumPromotionPage(_dependencyContainer));
        }

        private void listViewCompanyHistory_OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // The tapped history entry supplies the name, address, status and id for the company
            // page.
            var item = e.ItemData as CompanyHistoryViewModel;
            Navigation.PushAsync(new Pages.Company.CompanyPage(_dependencyContainer, item.Name, item.Address, item.Status, item.Id));
        }

        private async void SavedCompaniesClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SavedCompaniesPage(_dependencyContainer));
        }

        /// <summary>
        /// Resets the visible entry and re-enables it. It also blanks the four search fields of
        /// searchCompanyModel, which the detailed search page receives.
        /// </summary>
        private void ClearSearchInputClicked(object sender, EventArgs e)
        {
            SearchEntry.Text = "";
            SearchEntry.IsEnabled = true;
            searchCompanyModel.CompanyName = "";
            searchCompanyModel.CompanyHeadquarters = "";
            searchCompanyModel.CompanyTaxNumber = "";
            searchCompanyModel.CompanyRegistrationNumber = "";
            NoResultLabel.IsVisible = false;
        }

        private async void ClostLightFooterLayout(object sender, EventArgs e)
        {
            // Fades the footer out over 250 ms before hiding it, so it disappears smoothly and
            // then stops taking up layout space.
            await LightFooterLayout.FadeTo(0, 250);
            LightFooterLayout.IsVisible = false;
        }

        private async void LoginLightClicked(object sender, EventArgs e)
        {
            // Opens the tabbed light login page with null as its second argument.
            await Navigation.PushAsync(new LoginLightPageTabbed(_dependencyContainer, null));
        }
    }
}
