/*
 * Person search form: the constructor sets which login and premium controls show from the user's
 * state, binds the short history list and hides it when the stored history is empty. The message
 * subscriptions show or hide that history, and are removed once the view leaves its parent. On
 * Search, a background task checks the name, collects the optional fields and fetches one
 * marketing message, which is pushed if present. It then requests the person list and opens a
 * single person page or a results page, placed under the marketing page when that page is on the
 * stack.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Pages;
using Melleno.Pages.Company;
using Melleno.Pages.Person;
using Melleno.Resx;
using Syncfusion.XForms.Pickers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchPerson : ContentView
    {
        readonly DependencyContainer _dependencyContainer;
        /// <summary>
        /// Each new instance overwrites this static reference, so it points to the most recently
        /// constructed view.
        /// </summary>
        public static SearchPerson mySearchPerson;
        public SearchPerson(DependencyContainer dependencyContainer)
        {
            _dependencyContainer = dependencyContainer;

            InitializeComponent();
            mySearchPerson = this;
            SearchLayout.BindingContext = App.CurrentUser; //this is needed to load the IsLoggedIn value
            // Subscriptions are set after InitializeComponent so the handlers can reach the named
            // layouts.
            RegisterMessages();

            // With PremiumHider.IsVisible() false, logged-in users lose the light footer and
            // anonymous users get the alternate log-in label. The search button gets the capital
            // text and the premium button is hidden. Otherwise only logged-in users change: they
            // get the go-to-premium label and no login button.
            if (!PremiumHider.IsVisible())
            {
                if (App.CurrentUser.IsLoggedIn)
                {
                    LightFooterLayout.IsVisible = false;
                }
                else
                {
                    ToShowPersonSearchHistoryLogInLabel.Text = AppResources.ToShowPersonSearchHistoryLogInPremiumIsHidden;
                }
                SearchNotPremiumButton.Text = AppResources.SearchCapital;
                PremiumButton.IsVisible = false;
            }
            else if (App.CurrentUser.IsLoggedIn)
            {
                ToShowPersonSearchHistoryLogInLabel.Text = AppResources.ToShowPersonSearchHistoryGoToPremium;
                LoginButton.IsVisible = false;
            }


            BindableLayout.SetItemTemplate(listViewPersonHistory, new DataTemplate(CreateResultItem));
            // The history layout draws its items from the static PersonHistoryViewModel.ShortList,
            // so every instance shows the same list.
            BindableLayout.SetItemsSource(listViewPersonHistory, PersonHistoryViewModel.ShortList);
            GetHistory();
        }

        void RegisterMessages()
        {
            // Unsubscribing first keeps a repeated call from registering the same handler twice
            // for this instance.
            MessagingCenter.Unsubscribe<SearchPerson, string>(this, "ShowPersonHistory");
            // The sender type is SearchPerson, so only messages sent with a SearchPerson as sender
            // reach this handler.
            MessagingCenter.Subscribe<SearchPerson, string>(this, "ShowPersonHistory", (sender, arg) =>
            {
                try
                {
                    // Posting to the main thread happens only when the list is hidden, so repeated
                    // messages cause no extra UI work.
                    if (!PersonHistoryListLayout.IsVisible)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                PersonHistoryListLayout.IsVisible = true;
                                PersonHistoryFooter.IsVisible = true;
                            }
                            catch (Exception) { }
                        });
                    }
                }
                catch (Exception) { }
            });

            MessagingCenter.Unsubscribe<SearchPerson, string>(this, "HidePersonHistory");
            MessagingCenter.Subscribe<SearchPerson, string>(this, "HidePersonHistory", (sender, arg) =>
            {
                try
                {
                    if (PersonHistoryListLayout.IsVisible)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                PersonHistoryListLayout.IsVisible = false;
                                PersonHistoryFooter.IsVisible = false;
                            }
                            catch (Exception) { }
                        });
                    }
                }
                catch (Exception) { }
            });
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // A null Parent means the view was detached; dropping both subscriptions keeps
            // MessagingCenter from calling into it afterwards.
            if (Parent == null) //Element has been destorryed
            {
                MessagingCenter.Unsubscribe<SearchPerson, string>(this, "ShowPersonHistory");
                MessagingCenter.Unsubscribe<SearchPerson, string>(this, "HidePersonHistory");
            }
        }

        ObservableCollection<CompanyListModel> companyHistoryItemSource;

        async void GetHistory()
        {
            // The lookup runs on a background task, so the visibility change is posted back to the
            // main thread.
            await Task.Factory.StartNew(async () =>
            {
                var historyList = await PersonHistory.GetList(_dependencyContainer);
                // Only an empty history hides the list and its footer; a non-empty one leaves the
                // layout as it was.
                if (historyList.Count < 1)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        PersonHistoryListLayout.IsVisible = false;
                        PersonHistoryFooter.IsVisible = false;
                    });
                }

            });
        }

        async void PersonSearchHistoryClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new PersonSearchHistoryPage(_dependencyContainer));
        }

        async void LoginClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new LoginPage(_dependencyContainer));
        }

        async void PremiumClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new PremiumPromotionPage(_dependencyContainer));
        }

        void ClearPersonNameInputClicked(object sender, EventArgs e)
        {
            // Clearing sets an empty string, which SearchClicked treats as no value for this
            // field.
            PersonNameEntry.Text = "";
        }

        void ClearMotherNameInputClicked(object sender, EventArgs e)
        {
            MotherNameEntry.Text = "";
        }

        void ClearBirthDateInputClicked(object sender, EventArgs e)
        {
            // The birth date entry shows the BirthDate resource text in the unfocused colour as a
            // placeholder, and SearchClicked ignores that exact text.
            BirthDateEntry.Text = AppResources.BirthDate;
            BirthDateEntry.TextColor = (Color)Xamarin.Forms.Application.Current.Resources["InputTextColorUnFocused"];
        }

        void ClearAddressInputClicked(object sender, EventArgs e)
        {
            AddressEntry.Text = "";
        }

        void CompanyClicked(object sender, EventArgs e)
        {
            // The tapped StackLayout's first gesture recognizer carries the row's PersonListModel
            // as its CommandParameter; the company ID comes from that person's Company object.
            PersonListModel personObject = ((sender as StackLayout).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as PersonListModel;
            Navigation.PushAsync(new CompanyPage(_dependencyContainer, personObject.CompanyName, personObject.CompanyAddress, -1, personObject.PersonObject.Company.ID.ToString(), false));
        }

        void PersonClicked(object sender, EventArgs e)
        {
            PersonListModel personObject = ((sender as StackLayout).GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as PersonListModel;
            Navigation.PushAsync(new PersonPage(_dependencyContainer, personObject));
        }

        private void Datepicker_DateSelected(object sender, Syncfusion.XForms.Pickers.DateChangedEventArgs e)
        {
            DateTime tmpDate = (DateTime)e.NewValue;
            // Builds a year-month-day string with two-digit month and day, e.g. 7 March 2001 gives
            // "2001-03-07", and switches to the normal text colour so it no longer reads as the
            // placeholder.
            BirthDateEntry.Text = tmpDate.Year.ToString() + "-" + tmpDate.Month.ToString("D2") + "-" + tmpDate.Day.ToString("D2");
            BirthDateEntry.TextColor = (Color)Xamarin.Forms.Application.Current.Resources["NormalTextColor"];
        }

        void BirthDateInputClicked(object sender, EventArgs e)
        {
            // Opening the picker also writes the picker's current date into the entry at once,
            // with the year padded to four digits.
            datepicker.IsOpen = true;
            BirthDateEntry.Text = datepicker.Date.Year.ToString("D4") + "-" + datepicker.Date.Month.ToString("D2") + "-" + datepicker.Date.Day.ToString("D2");
            BirthDateEntry.TextColor = (Color)Xamarin.Forms.Application.Current.Resources["NormalTextColor"];
        }

        async void SearchClicked(object sender, EventArgs e)
        {
            // The search runs off the UI thread, so each change to controls below is posted
            // through BeginInvokeOnMainThread.
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    string Name = "";
                    // The name must hold at least two space-separated parts after trimming: "Anna
                    // Kiss" passes, while "Anna" shows the mandatory-name alert. This return comes
                    // before the busy indicator starts, so there is nothing to stop.
                    if (!string.IsNullOrEmpty(PersonNameEntry.Text) && PersonNameEntry.Text.Trim().Split(' ').Length > 1)
                    {
                        Name = PersonNameEntry.Text;
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            ShowAlert.DisplayAlert("", AppResources.NameParameterIsMandatoryPS, "OK");
                        });
                        return;
                    }

                    string MotherName = "";
                    if (!string.IsNullOrEmpty(MotherNameEntry.Text))
                    {
                        MotherName = MotherNameEntry.Text;
                    }

                    string Address = "";
                    if (!string.IsNullOrEmpty(AddressEntry.Text))
                    {
                        Address = AddressEntry.Text;
                    }



                    string BirthDate = "";
                    // The placeholder text counts as no birth date, so it never reaches the
                    // request or the search phrase.
                    if (!string.IsNullOrEmpty(BirthDateEntry.Text) && BirthDateEntry.Text != AppResources.BirthDate)
                    {
                        BirthDate = BirthDateEntry.Text;
                    }

                    // Every entry here is a non-null string, which CreateSearchPhrase relies on
                    // when it calls Equals.
                    List<string> keywordCollection = new List<string>() { Name, MotherName, BirthDate, Address };
                    string searchPhrase = CreateSearchPhrase(keywordCollection);


                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SearchBusyIndicator.IsRunning = true;
                    });

                    Page MarketingPage = null;
                    // Asks for at most one message of type perslist for the current app version. A
                    // failed or empty answer is only logged, and the search goes on.
                    var MessageResponse = await _dependencyContainer.Client.GetMessages(new MessagesRequest
                    {
                        maxcount = 1,
                        type = new List<MessageType>
                        {
                           MessageType.perslist
                        },
                        version = Constants.AppVersionInt
                    });

                    if (MessageResponse != null && MessageResponse.WasSuccessful && MessageResponse.Response != null)
                    {
                        _dependencyContainer.LoggerClass.LogInfo($"GetMessages result:");
                        foreach (var item in MessageResponse.Response)
                        {
                            _dependencyContainer.LoggerClass.LogInfo($"{item.title}");
                        }
                        // The first message opens a MarketingMessagePage, pushed on the main
                        // thread; MarketingPage keeps the reference for the later stack checks.
                        if (MessageResponse.Response.Count() > 0)
                        {
                            MarketingPage = new MarketingMessagePage(_dependencyContainer, MessageResponse.Response.First());
                            // The static flag is reset before the page is shown.
                            MarketingMessagePage.ReturnedFromMarketingPage = false;
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await Navigation.PushAsync(MarketingPage);
                            });
                        }
                    }
                    else
                    {
                        _dependencyContainer.LoggerClass.LogInfo($"GetMessages error");
                    }

                    // Non-premium users get Constants.MaxLightClientNumber results; every other
                    // user gets Constants.PersonSearchMaxCount.
                    int count = Constants.PersonSearchMaxCount;
                    if (App.CurrentUser.IsNotPremium)
                    {
                        count = Constants.MaxLightClientNumber;
                    }

                    // The Address field is sent as address_city, and the search always starts at
                    // index 0.
                    var response = await _dependencyContainer.Client.PersonList(new PersonListRequest()
                    {
                        startindex = 0,
                        maxcount = count,
                        name = Name,
                        mothersname = MotherName,
                        birthday = BirthDate,
                        address_city = Address,
                    });

                    if (response.WasSuccessful && response.Response != null)
                    {
                        // When ValidResponseChecker rejects the response, the indicator is stopped
                        // here and the task returns early, skipping the one-second delay at the
                        // end.
                        if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text))
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                SearchBusyIndicator.IsRunning = false;
                            });
                            return;
                        }

                        // The stack checks below find the marketing page only after its queued
                        // push has reached the navigation stack; if it is not there, the result
                        // page is pushed on top.
                        await Task.Delay(500);
                        if (response.Response.list.Count > 0)
                        {
                            // A single hit opens that person directly, wrapping the first list
                            // item with the response's turnover_year in a PersonListModel.
                            if (response.Response.list.Count == 1)
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    if (MarketingPage != null)
                                    {
                                        // With the marketing page on the stack, the result is
                                        // inserted beneath it, so closing the marketing page
                                        // reveals the result.
                                        if (Navigation.NavigationStack.Any(x => x == MarketingPage))
                                        {
                                            Navigation.InsertPageBefore(new PersonPage(_dependencyContainer, new PersonListModel(response.Response.list.FirstOrDefault(), response.Response.turnover_year)), MarketingPage);

                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new PersonPage(_dependencyContainer, new PersonListModel(response.Response.list.FirstOrDefault(), response.Response.turnover_year)));
                                        }
                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new PersonPage(_dependencyContainer, new PersonListModel(response.Response.list.FirstOrDefault(), response.Response.turnover_year)));
                                    }
                                });
                            }
                            else
                            {
                                // Two or more hits open the results page, which gets the whole
                                // response, the joined search phrase and each field for the next
                                // query.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    if (MarketingPage != null)
                                    {
                                        if (Navigation.NavigationStack.Any(x => x == MarketingPage))
                                        {
                                            Navigation.InsertPageBefore(new PersonSearchResultPage(_dependencyContainer, response.Response, searchPhrase, Name, Address, BirthDate, MotherName), MarketingPage);

                                        }
                                        else
                                        {
                                            Navigation.PushAsync(new PersonSearchResultPage(_dependencyContainer, response.Response, searchPhrase, Name, Address, BirthDate, MotherName));
                                        }
                                    }
                                    else
                                    {
                                        Navigation.PushAsync(new PersonSearchResultPage(_dependencyContainer, response.Response, searchPhrase, Name, Address, BirthDate, MotherName));
                                    }
                                });
                            }

                        }
                        else
                        {
                            // An empty list, a failed call and an exception all show the same
                            // no-result alert.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                ShowAlert.DisplayAlert("", AppResources.NoResultForThisSearchPhrase, "OK");
                            });
                        }
                    }
                    else
                    {
                        _dependencyContainer.LoggerClass.LogError("Personlist ERROR");
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            ShowAlert.DisplayAlert("", AppResources.NoResultForThisSearchPhrase, "OK");
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Only the exception message is logged, without the stack trace.
                    _dependencyContainer.LoggerClass.LogError(ex.Message);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ShowAlert.DisplayAlert("", AppResources.NoResultForThisSearchPhrase, "OK");
                    });
                }
                // Except for the early returns, the indicator stays on for one more second after
                // the outcome before it is turned off.
                await Task.Delay(1000);
                Device.BeginInvokeOnMainThread(() =>
                {
                    SearchBusyIndicator.IsRunning = false;
                });
            });
        }

        /// <summary>
        /// Joins the non-empty strings with ", " in list order, e.g. ["Anna Kiss", "",
        /// "1990-05-01", "Pécs"] gives "Anna Kiss, 1990-05-01, Pécs". All-empty input returns "".
        /// </summary>
        string CreateSearchPhrase(List<string> data)
        {
            string output = "";
            foreach (var keyword in data)
            {
                if (!keyword.Equals(""))
                {
                    // A separator is added only once something has been written, so the phrase
                    // never starts with ", ".
                    if (!output.Equals(""))
                    {
                        output += ", ";
                    }
                    output += keyword;
                }
            }
            return output;
        }

        async void ClostLightFooterLayout(object sender, EventArgs e)
        {
            // The fade takes 250 ms. Setting IsVisible afterwards removes the footer from layout
            // and from touch, since opacity 0 alone does not.
            await LightFooterLayout.FadeTo(0, 250, null);
            LightFooterLayout.IsVisible = false;
        }

    }
}
