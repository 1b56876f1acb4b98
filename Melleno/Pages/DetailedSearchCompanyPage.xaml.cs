/*
 * Runs a detailed company search from four text fields and three filter checkboxes, then takes the
 * user to the single matching company or to a list of results. The constructor stores the shared
 * dependency container and a search model. OnAppearing copies the model into the entries once, and
 * SearchClicked copies the entries back into the model before building the request. The search
 * runs on a background task that first asks for one marketing message and shows it, then calls the
 * Light search with a result cap that depends on premium status. Every UI change from that task is
 * sent to the main thread, and result pages are placed beneath the marketing page while it is
 * still on the navigation stack.
 */
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Melleno.Resx;
using Melleno.Views;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailedSearchCompanyPage : ContentPage {

        /// <summary>
        /// Shared with the caller: the entries are filled from it, it receives the entered text on
        /// search, and the checkbox flags sent in the request are read from it rather than from the
        /// controls.
        /// </summary>
        private SearchCompanyInputParameterModel searchCompanyModel;
        DependencyContainer _dependencyContainer;

        public DetailedSearchCompanyPage(Logic.Helpers.DependencyContainer dependencyContainer, SearchCompanyInputParameterModel param) {
            Melleno.Logic.Firebase.Analytics.SetCurrentScreen("Részletes keresés");
            Melleno.Logic.Firebase.Analytics.LogEvent("PageLoaded");
            _dependencyContainer = dependencyContainer;

            searchCompanyModel = param;

            InitializeComponent();
        }

        private bool pageLoaded = false;
        /// <summary>
        /// Runs only on the first appearance, guarded by pageLoaded; later appearances, such as
        /// returning from a pushed result page, leave the entries alone, so text the user has typed
        /// but not yet searched is kept.
        /// </summary>
        protected override void OnAppearing() {
            if (pageLoaded) {
                return;
            }

            pageLoaded = true;
            CompanyNameEntry.Text = searchCompanyModel.CompanyName;
            CompanyHeadquartersEntry.Text = searchCompanyModel.CompanyHeadquarters;
            CompanyTaxNumberEntry.Text = searchCompanyModel.CompanyTaxNumber;
            CompanyRegistrationNumberEntry.Text = searchCompanyModel.CompanyRegistrationNumber;

            // The checkboxes get the model as their binding context, so any bindings on them
            // resolve against the same object the request reads its flags from.
            OnlyValidDataCheckBox.BindingContext = searchCompanyModel;
            OnlyWorkingCompaniesCheckBox.BindingContext = searchCompanyModel;
            InAllEconomicFormsCheckBox.BindingContext = searchCompanyModel;
        }

        private async void SearchClicked(object sender, EventArgs e) {
            // The entries are copied into the model before anything else, so the summary text and
            // the request below both use what is on screen now.
            searchCompanyModel.CompanyName = CompanyNameEntry.Text;
            searchCompanyModel.CompanyHeadquarters = CompanyHeadquartersEntry.Text;
            searchCompanyModel.CompanyTaxNumber = CompanyTaxNumberEntry.Text;
            searchCompanyModel.CompanyRegistrationNumber = CompanyRegistrationNumberEntry.Text;

            try {
                // Mirrors the combined search summary into the main search page's entry; any
                // exception here is swallowed so that the search itself still runs.
                MainSearchPage.CompanySearchEntry.Text = searchCompanyModel.DisplaySearchCompanyData;
            } catch (Exception) {
            }


            // The spinner is turned off at the end of the background task, or earlier on the
            // validity-check exit, which returns before that point.
            SearchBusyIndicator.IsRunning = true;

            // The work runs on a background task, so every change to controls or navigation inside
            // it goes through Device.BeginInvokeOnMainThread.
            await Task.Factory.StartNew(async () => {
                try {
                    Page MarketingPage = null;

                    #region MessageForUserRequest
                    // Asks for at most one message of the complist type for this app version; if
                    // one comes back, it is shown before the search results.
                    var getMessagesResult = await _dependencyContainer.Client.GetMessages(new MessagesRequest() {
                        maxcount = 1,
                        type = new System.Collections.Generic.List<MessageType> { MessageType.complist },
                        version = Constants.AppVersionInt
                    });

                    if (getMessagesResult != null && getMessagesResult.WasSuccessful && getMessagesResult.Response != null) {
                        _dependencyContainer.LoggerClass.LogInfo($"GetMessages result:", "SearchClicked");
                        foreach (var item in (getMessagesResult.Response)) {
                            _dependencyContainer.LoggerClass.LogInfo($"{item.title}", "SearchClicked");
                        }

                        if ((getMessagesResult.Response).Count() > 0) {
                            MarketingPage = new MarketingMessagePage(_dependencyContainer, (getMessagesResult.Response).First());
                            // The static flag on MarketingMessagePage is cleared before the new
                            // marketing page is pushed.
                            Pages.MarketingMessagePage.ReturnedFromMarketingPage = false;
                            Device.BeginInvokeOnMainThread(async () => {
                                await Navigation.PushAsync(MarketingPage);
                            });
                        }
                    } else {
                        _dependencyContainer.LoggerClass.LogInfo($"GetMessages error", "SearchClicked");
                    }
                    #endregion


                    // Defaults used if neither branch fills them; valid starts as true and text as
                    // empty.
                    bool wasSuccessful = false;
                    CegLista resultList = null;
                    bool? valid = true;
                    string text = "";
                    System.Net.HttpStatusCode status = default;

                    // The two branches differ only in the result cap: premium users get up to 100
                    // results, others get Constants.MaxLightClientNumber.
                    if (App.CurrentUser.IsPremium) {
                        var result = await _dependencyContainer.Client.Light(new LightRequest() {
                            version = Constants.AppVersion,
                            deviceid = new DeviceId().GetId(),
                            name = searchCompanyModel.CompanyName,
                            headquarters = searchCompanyModel.CompanyHeadquarters,
                            taxnum = searchCompanyModel.CompanyTaxNumber,
                            regnum = searchCompanyModel.CompanyRegistrationNumber,
                            maxcount = 100,
                            onlyvalid = searchCompanyModel.CompanyOnlyValidDataCheckBox,
                            all_economic_forms = searchCompanyModel.CompanyInAllEconomicFormsCheckBox,
                            also_ceased_companies = !searchCompanyModel.CompanyOnlyWorkingCompaniesCheckBox
                        });

                        status = result.HttpStatusCode;
                        resultList = result.Response.exact;
                        wasSuccessful = result.WasSuccessful;
                        text = result.Response.text;
                        valid = result.Response.valid;
                    } else {
                        var result = await _dependencyContainer.Client.Light(new LightRequest() {
                            version = Constants.AppVersion,
                            deviceid = new DeviceId().GetId(),
                            name = searchCompanyModel.CompanyName,
                            headquarters = searchCompanyModel.CompanyHeadquarters,
                            taxnum = searchCompanyModel.CompanyTaxNumber,
                            regnum = searchCompanyModel.CompanyRegistrationNumber,
                            maxcount = Constants.MaxLightClientNumber,
                            onlyvalid = searchCompanyModel.CompanyOnlyValidDataCheckBox,
                            all_economic_forms = searchCompanyModel.CompanyInAllEconomicFormsCheckBox,
                            also_ceased_companies = !searchCompanyModel.CompanyOnlyWorkingCompaniesCheckBox

                        });

                        status = result.HttpStatusCode;
                        resultList = result.Response.exact;
                        wasSuccessful = result.WasSuccessful;
                        text = result.Response.text;
                        valid = result.Response.valid;
                    }

                    // When the call succeeded but the checker rejects the valid flag and text, the
                    // spinner is stopped here because this return skips the spinner reset at the
                    // end of the task; no alert or navigation follows from this method.
                    if (wasSuccessful && !ValidResponseChecker.Check(valid, text)) {
                        Device.BeginInvokeOnMainThread(() => {
                            SearchBusyIndicator.IsRunning = false;
                        });
                        return;
                    }


                    // A successful call with a non-null list goes on to navigation; an
                    // unsuccessful call or a missing list falls through to the same no-result
                    // alert used for an empty list.
                    if (wasSuccessful && resultList != null && resultList.list != null) {
                        _dependencyContainer.LoggerClass.LogError($"Detailed search WasSuccessful, count: {resultList.list.Count.ToString()}, {status}", "SearchClicked");

                        if (resultList.list.Count > 0) {
                            await Task.Delay(500);
                            Device.BeginInvokeOnMainThread(() => {
                                // With exactly one match the company page opens directly; with two
                                // or more, the result list page opens.
                                if (resultList.list.Count == 1) {
                                    string CompanyName = resultList.list[0].HosszuNev;

                                    // The short name is preferred when it is non-empty: a company
                                    // with long name "X Ltd." and short name "X" is shown as "X".
                                    if (!string.IsNullOrEmpty(resultList.list[0].RovidNev)) {
                                        CompanyName = resultList.list[0].RovidNev;
                                    }

                                    // If the marketing page is still on the stack, the result page
                                    // is inserted beneath it, so closing the marketing page
                                    // reveals the result; if the user has already left it, the
                                    // result page is pushed normally.
                                    if (MarketingPage != null) {
                                        if (Navigation.NavigationStack.Any(x => x == MarketingPage)) {
                                            Navigation.InsertPageBefore(new CompanyPage(_dependencyContainer, name: CompanyName, address: resultList.list[0].Szekhely, status: resultList.list[0].AllapotKod, id: resultList.list[0].CID), MarketingPage);
                                            return;
                                        }
                                    }

                                    Navigation.PushAsync(new CompanyPage(_dependencyContainer, name: CompanyName, address: resultList.list[0].Szekhely, status: resultList.list[0].AllapotKod, id: resultList.list[0].CID));
                                } else {
                                    if (MarketingPage != null) {
                                        if (Navigation.NavigationStack.Any(x => x == MarketingPage)) {
                                            // The list page gets the whole result set together
                                            // with the same summary text that was put into the
                                            // main search entry.
                                            Navigation.InsertPageBefore(new CompanySearchResultPage(_dependencyContainer, cegLista: resultList, searchPhrase: searchCompanyModel.DisplaySearchCompanyData), MarketingPage);
                                            return;
                                        }
                                    }

                                    Navigation.PushAsync(new CompanySearchResultPage(_dependencyContainer, cegLista: resultList, searchPhrase: searchCompanyModel.DisplaySearchCompanyData));
                                }
                            });
                        } else {
                            Device.BeginInvokeOnMainThread(() => {
                                ShowAlert.DisplayAlert("", AppResources.NoResultForThisSearchPhrase, "OK");
                            });
                        }
                    } else {
                        _dependencyContainer.LoggerClass.LogError($"QuickSearchRequest ERROR", "SearchClicked");

                        Device.BeginInvokeOnMainThread(() => {
                            ShowAlert.DisplayAlert("", AppResources.NoResultForThisSearchPhrase, "OK");
                        });
                    }
                } catch (Exception ex) {
                    // Any exception in the request or result handling is logged and shown as the
                    // same no-result alert, then the spinner is stopped below.
                    _dependencyContainer.LoggerClass.LogError($"{ex.Message}", "SearchClicked");
                    Device.BeginInvokeOnMainThread(() => {
                        ShowAlert.DisplayAlert("", AppResources.NoResultForThisSearchPhrase, "OK");
                    });
                }

                // Reached on every path except the early validity-check return, including after
                // the main-thread navigation lambdas return early.
                Device.BeginInvokeOnMainThread(() => {
                    SearchBusyIndicator.IsRunning = false;
                });
            });
        }
    }
}
