/*
 * Drives the company search through the real pages, the way a user would. Each test can add firms
 * to the server's data, then starts the app as a remembered user. It then types, clicks and taps,
 * and asserts which pages, lists and alerts appear. The helpers rely on shared static harness
 * state (Server, Host, preferences), so StartSignedIn writes the remembered credentials and
 * preferences before it calls Start. Firms added through AddFirm are recorded in _addedFirms, and
 * Dispose takes them back out; xUnit builds and disposes a separate class instance per test.
 * AfterSearch closes the message a first search may show before returning the expected page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firm = GalralorServer.Firm;
using HeadlessPlatform;
using Melleno.Logic.Helpers;
using Melleno.Models.SharedPreferences;
using Melleno.Models.ViewModels;
using Melleno.Pages;
using Melleno.Pages.Company;
using Melleno.Resx;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Melleno.Tests
{
    /// <summary>
    /// Implements IDisposable so that xUnit calls Dispose after each test and the firms that test
    /// added leave the shared server data.
    /// </summary>
    public class CompanySearchTests : AppHarness, IDisposable
    {
        /// <summary>
        /// Right names handed to Server.AddSubscriber by StartAsSubscriber, so that subscriber
        /// account holds this whole list.
        /// </summary>
        static readonly string[] AllRights =
        {
            "CegKivonat", "CegTortenet", "CegElemzes", "KapcsHalo", "IdoVonal", "IdoVonalPoz", "IdoVonalNeg", "IdoVonalTul",
            "IdoVonalPenz", "MerlegTar", "Cegellenorzo", "Iratjegyzek", "KapcsolatAdatlap"
        };

        /// <summary>
        /// Per instance, so it holds the firms of the running test alone.
        /// </summary>
        readonly List<Firm> _addedFirms = new List<Firm>();
        /// <summary>
        /// Static and never reset, so Cids stay distinct across tests in the process. The increment
        /// happens before use, so the first firm gets "0109" + "900001".
        /// </summary>
        static int _firmNumber = 900000;

        public void Dispose()
        {
            // Removes the same objects AddFirm put in, leaving the server's own seeded firms for
            // the next test.
            foreach (var firm in _addedFirms)
            {
                Server.Data.Companies.Remove(firm);
            }
        }

        /// <summary>More companies of one name than a page holds, added to the server's data for this test.</summary>
        List<Firm> AddFirms(string word, int count)
        {
            // Returned so callers can use the new firms, for example their Cids as favourites.
            var added = new List<Firm>();
            for (int i = 1; i <= count; i++)
            {
                // The "000" format pads the counter to three digits. For word "Lapozóáru" and i =
                // 105 the short name is "Lapozóáru Kft. 105", and i = 3 gives "... Kft. 003".
                var firm = new Firm
                {
                    Cid = "0109" + (++_firmNumber).ToString(), Name = word + " Kereskedelmi Korlátolt Felelősségű Társaság " + i.ToString("000"),
                    ShortName = word + " Kft. " + i.ToString("000"), Seat = "1011 Budapest, Fő utca " + i + ".", Status = 1, StatusText = "Működik"
                };
                added.Add(firm);
                // Goes through AddFirm rather than the server list so that Dispose will remove it.
                AddFirm(firm);
            }
            return added;
        }

        /// <summary>
        /// Firms a test puts into the server's data through this method are cleaned up by Dispose.
        /// </summary>
        void AddFirm(Firm firm)
        {
            _addedFirms.Add(firm);
            Server.Data.Companies.Add(firm);
        }

        /// <summary>A user who signed in before with "remember me" starts the app on the search page.</summary>
        static MainSearchPage StartSignedIn(string user, string password)
        {
            // Turns off the tutorial and writes the read-messages file before Start, so the start
            // does not stop on pages these tests don't expect. Wait makes the write finish before
            // Start runs.
            Preferences.Set("ShowTutorial", false);
            StorageHelper.WriteTextAllAsync("ReadMessages.json", "[1]").Wait();
            // With RememberMe and stored credentials, Start signs in by itself, which is why the
            // next step can expect the search page directly.
            SharedPreferences.RememberMe = true;
            SharedPreferences.LastUsedUserName = user;
            SharedPreferences.LastUsedPassword = password;
            Start();
            return Shown<MainSearchPage>();
        }

        static MainSearchPage StartAsSubscriber(out GalralorServer.Account account)
        {
            // The first 8 of the GUID's 32 hex digits give a fresh account name per test, so
            // accounts added to the shared server don't collide.
            var user = "elofizeto" + Guid.NewGuid().ToString("N").Substring(0, 8);
            account = Server.AddSubscriber(user, "Elofizetes1", AllRights);
            var page = StartSignedIn(user, "Elofizetes1");
            // Guards the premium-only paths the calling tests expect, such as the uncapped result
            // list.
            Assert.True(App.CurrentUser.IsPremium);
            return page;
        }

        /// <summary>
        /// Depth-first walk over logical children: each child is yielded before its own
        /// descendants, and the starting element itself is not yielded, which is why Tappable
        /// appends the view to the sequence.
        /// </summary>
        static IEnumerable<Element> Descendants(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (var inner in Descendants(child))
                {
                    yield return inner;
                }
            }
        }

        /// <summary>
        /// Climbs parents until one is a T. If no ancestor is a T, element becomes null and reading
        /// Parent throws NullReferenceException.
        /// </summary>
        static T Ancestor<T>(Element element) where T : Element
        {
            while (!(element is T))
            {
                element = element.Parent;
            }
            return (T)element;
        }

        /// <summary>The layout or label holding a tap recognizer, among the children of a layout.</summary>
        static View Tappable(Layout<View> layout, string text)
        {
            // A label's text is its Text, or, when that is null, its formatted spans joined
            // together, so spans "Detailed" and " search" compare as "Detailed search". First
            // throws InvalidOperationException when no child carries a gesture recognizer with a
            // matching label.
            return layout.Children.First(v => v.GestureRecognizers.Count > 0 && Descendants(v).Concat(new[] { v }).OfType<Label>()
                .Any(l => (l.Text ?? string.Concat(l.FormattedText?.Spans.Select(s => s.Text) ?? new string[0])) == text));
        }

        /// <summary>
        /// Waits for the page a search opens. The first search of a device may show the company-list
        /// message first, with the result under it: the user closes the message.
        /// </summary>
        static T AfterSearch<T>() where T : Page
        {
            // Either page ends the wait, because the message page can be shown on top of the
            // result.
            WaitFor(() => Host.CurrentPage is T || Host.CurrentPage is MarketingMessagePage);
            if (Host.CurrentPage is MarketingMessagePage message)
            {
                // The message's Next button is waited on until enabled, since clicking it earlier
                // would not close the message.
                var next = Named<SfButton>(message, "NextButton");
                WaitFor(() => next.IsEnabled);
                Click(next);
            }
            // Once the message is closed, the result page under it becomes current.
            return Shown<T>();
        }

        static void QuickSearch(MainSearchPage page, string text)
        {
            // Setting Text updates the entry's binding. The search button is reached by climbing
            // from its busy indicator to the SfButton that holds it.
            Named<Entry>(page, "SearchEntry").Text = text;
            Click(Ancestor<SfButton>(Named<ActivityIndicator>(page, "SearchBusyIndicator")));
        }

        static SfListView ResultList(CompanySearchResultPage page)
        {
            // Takes the first SfListView in the page's tree as the result list.
            return Descendants(page).OfType<SfListView>().First();
        }

        static void HeaderSearch(Page page, string text)
        {
            // Takes the first Entry on the page as the header search field. SendCompleted acts
            // like pressing return, and Pump lets the search and any navigation it starts run.
            var entry = Descendants(page).OfType<Xamarin.Forms.Entry>().First();
            entry.Text = text;
            ((IEntryController)entry).SendCompleted();
            Host.Pump();
        }

        static void DetailedSearch(DetailedSearchCompanyPage page, string name, string seat, string taxNumber, string registrationNumber)
        {
            // All four fields are set on every call, so empty strings clear values left on the
            // same page by an earlier search.
            Named<Xamarin.Forms.Entry>(page, "CompanyNameEntry").Text = name;
            Named<Xamarin.Forms.Entry>(page, "CompanyHeadquartersEntry").Text = seat;
            Named<Xamarin.Forms.Entry>(page, "CompanyTaxNumberEntry").Text = taxNumber;
            Named<Xamarin.Forms.Entry>(page, "CompanyRegistrationNumberEntry").Text = registrationNumber;
            Click(Ancestor<SfButton>(Named<ActivityIndicator>(page, "SearchBusyIndicator")));
        }

        static DetailedSearchCompanyPage OpenDetailedSearch(MainSearchPage search)
        {
            // The detailed search link sits in the layout that also holds NoResultLabel, and is
            // found there by its resource text.
            Tap(Tappable((StackLayout)Named<Label>(search, "NoResultLabel").Parent, AppResources.DetailedSearch));
            return Shown<DetailedSearchCompanyPage>();
        }

        static void CloseAlert(string message)
        {
            // Passing the shown text as the assert message prints the actual alert when it lacks
            // the expected phrase.
            var shown = AlertShown();
            Assert.True(shown.Contains(message), shown);
            Host.AnswerAlert(false);
            Host.Pump();
        }

        static void Back()
        {
            var navigation = Host.CurrentPage.Navigation;
            // PopAsync is not awaited; the Pump that follows lets the pop finish before the test
            // goes on.
            navigation.PopAsync();
            Host.Pump();
        }

        [Fact]
        public void QuickSearchWithoutRightsGoesThroughLightWithItsCapAndOpensAHit()
        {
            // Twelve matching firms, more than the ten a user without rights sees.
            AddFirms("Próbaáru", 12);
            var search = StartSignedIn("teszt.elek", "Teszt1234");
            Assert.False(App.CurrentUser.IsPremium);

            QuickSearch(search, "Próbaáru");
            var results = AfterSearch<CompanySearchResultPage>();
            var list = ResultList(results);
            // The light list is capped at 10 rows while the header still reports all 12 found, and
            // it offers the premium subscription.
            Assert.Equal(10, list.DataSource.DisplayItems.Count);
            Assert.Contains("12 " + AppResources.Result, Describe());
            Assert.Contains(AppResources.PremiumSubscriptionCapital, Describe());

            Click(Descendants(results).OfType<Button>().First(b => b.Text == AppResources.PremiumSubscriptionCapital));
            Shown<PremiumPromotionPage>();
            Back();
            Shown<MainSearchPage>();

            // The search message was closed on the first search, so Shown is used here instead of
            // AfterSearch.
            QuickSearch(search, "Malom");
            results = Shown<CompanySearchResultPage>();
            list = ResultList(results);
            // Two seeded firms match, so a result list opens rather than a company page.
            Assert.Equal(2, list.DataSource.DisplayItems.Count);
            list.SendItemTapped(list.DataSource.DisplayItems.Cast<CompanyListModel>().First(c => c.Name == "Malomkert Pékáru Kft."));
            Shown<CompanyPage>();
            WaitFor(() => Describe().Contains("Malomkert Pékáru Kft."));
            Back();
            // The first Back leaves the company page and the second leaves the result list.
            Back();

            QuickSearch(search, "Kovács");
            // A single hit skips the list and opens the company page directly.
            Shown<CompanyPage>();
            WaitFor(() => Describe().Contains("Kovács és Társa Kft."));
            Back();

            // An ampersand is part of the name searched for.
            AddFirms("Malom & Pék", 1);
            QuickSearch(search, "Malom & Pék");
            Shown<CompanyPage>();
            // AddFirms numbers its one firm "001", so this is the short name of the added firm.
            WaitFor(() => Describe().Contains("Malom & Pék Kft. 001"));
        }

        [Fact]
        public void SubscriberQuickSearchGoesThroughQuickSearchAndScrollingLoadsUntilTotalFound()
        {
            // 105 firms: more than the first 100 rows a subscriber's list loads.
            AddFirms("Lapozóáru", 105);
            var search = StartAsSubscriber(out _);

            QuickSearch(search, "Lapozóáru");
            var results = AfterSearch<CompanySearchResultPage>();
            var list = ResultList(results);
            Assert.Equal(100, list.DataSource.DisplayItems.Count);
            Assert.Contains("105 " + AppResources.Result, Describe());
            // A subscriber's list carries no premium offer.
            Assert.DoesNotContain(AppResources.PremiumSubscriptionCapital, Describe());

            // Scrolling to the last loaded row (index 99) makes the list load the remaining 5.
            list.ScrollToRowIndex(99);
            WaitFor(() => list.DataSource.DisplayItems.Count == 105);
            // Index 104 is the 105th row, the firm built with i = 105.
            Assert.Equal("Lapozóáru Kft. 105", ((CompanyListModel)list.DataSource.DisplayItems[104]).Name);

            list.ScrollToRowIndex(50);
            list.ScrollToRowIndex(104);
            // Pumps for a bounded time with a condition that never holds, giving any further load
            // the chance to happen; the count staying 105 shows loading stops at the total found.
            Host.Pump(() => false, 500);
            Assert.Equal(105, list.DataSource.DisplayItems.Count);
        }

        [Fact]
        public void QuickSearchNeedsThreeCharactersAndShowsWhenNothingIsFound()
        {
            var search = StartSignedIn("teszt.elek", "Teszt1234");

            // Two characters are refused by the app with an alert before any search.
            QuickSearch(search, "ab");
            CloseAlert(AppResources.TypeInAtLeastThreeCharacters);

            QuickSearch(search, "Zzzqxw");
            // A search with no hits stays on the search page and shows its label there instead of
            // opening a list.
            var noResult = Named<Label>(search, "NoResultLabel");
            WaitFor(() => noResult.IsVisible);
            Assert.Equal(AppResources.NoResultForThisSearchPhrase, noResult.Text);
        }

        [Fact]
        public void DetailedSearchByNameSeatTaxAndRegistrationNumber()
        {
            var search = StartSignedIn("teszt.elek", "Teszt1234");
            var detailed = OpenDetailedSearch(search);

            // Name and seat together match two seeded firms; the result header joins the given
            // terms as "Malomkert, Vác".
            DetailedSearch(detailed, "Malomkert", "Vác", "", "");
            var results = AfterSearch<CompanySearchResultPage>();
            Assert.Equal(2, ResultList(results).DataSource.DisplayItems.Count);
            Assert.Contains("Malomkert, Vác", Describe());
            Back();

            // Back from the result list returns to the detailed search page, so its fields are
            // reached again through Shown.
            DetailedSearch(Shown<DetailedSearchCompanyPage>(), "", "", "12345678", "");
            Shown<CompanyPage>();
            WaitFor(() => Describe().Contains("Kovács és Társa Kft."));
            Back();

            // A ceased company is found only with "only operating companies" off (the default).
            DetailedSearch(Shown<DetailedSearchCompanyPage>(), "", "", "", "13-09-087654");
            // The registration number belongs to a ceased seeded firm, which the default switch
            // settings let through.
            Shown<CompanyPage>();
            WaitFor(() => Describe().Contains("Régi Malom Kft."));
        }

        [Fact]
        public void DetailedSearchSwitchesAndTheServersRefusal()
        {
            // Two associations (form 97) that once had another name.
            for (int i = 1; i <= 2; i++)
            {
                // The Cids differ in their last digit; the form number comes from the Cid.
                var club = new Firm
                {
                    Cid = "019799000" + i, Name = "Tóparti Horgász Egyesület " + i, ShortName = "Tóparti Horgász Egyesület " + i, Seat = "8600 Siófok, Part utca " + i + ".", Status = 1, StatusText = "Működik"
                };
                // A "Név" section entry with an end date gives the club a former name, so
                // searching for a word that occurs only in it hits the firm through its name
                // history.
                club.Sections.Add(new GalralorServer.Section { Rowid = 2, Id = "2", Title = "Név", Entries = { new GalralorServer.Entry { Id = "1", Text = "Csendes Pecások Egyesülete " + i, From = "2001.01.01", To = "2015.06.30" } } });
                AddFirm(club);
            }
            var search = StartSignedIn("teszt.elek", "Teszt1234");
            var detailed = OpenDetailedSearch(search);
            // The three switches are fetched once and reused, since the same detailed page stays
            // open through the test.
            var onlyValid = Named<SfCheckBox>(detailed, "OnlyValidDataCheckBox");
            var onlyWorking = Named<SfCheckBox>(detailed, "OnlyWorkingCompaniesCheckBox");
            var allForms = Named<SfCheckBox>(detailed, "InAllEconomicFormsCheckBox");

            // Nothing given: the server refuses and the app shows its text.
            DetailedSearch(detailed, "", "", "", "");
            // The refusal text is the server's, checked in either of two languages.
            var refusal = AlertShown();
            Assert.True(refusal.Contains("keresési feltételt") || refusal.Contains("search condition"), refusal);
            Host.AnswerAlert(false);
            // As this may be the device's first search, the search message can appear after the
            // refusal and is closed with Back.
            if (Host.CurrentPage is MarketingMessagePage)
            {
                Back();
            }
            Shown<DetailedSearchCompanyPage>();

            // With only operating companies on, the ceased firm is not found; the second click
            // turns the switch off again for the next steps.
            Click(onlyWorking);
            DetailedSearch(detailed, "", "", "", "13-09-087654");
            CloseAlert(AppResources.NoResultForThisSearchPhrase);
            Click(onlyWorking);

            // The clubs are not found by name under the default forms; with all economic forms on,
            // their former name finds both.
            DetailedSearch(detailed, "Tóparti", "", "", "");
            CloseAlert(AppResources.NoResultForThisSearchPhrase);
            Click(allForms);
            DetailedSearch(detailed, "Pecások", "", "", "");
            // Two or more hits open a result list, so Back returns to the detailed page.
            Assert.Equal(2, ResultList(Shown<CompanySearchResultPage>()).DataSource.DisplayItems.Count);
            Back();

            // With only valid data on, the former name no longer counts, so nothing is found.
            Click(onlyValid);
            DetailedSearch(Shown<DetailedSearchCompanyPage>(), "Pecások", "", "", "");
            CloseAlert(AppResources.NoResultForThisSearchPhrase);
        }

        [Fact]
        public void HeaderQuickSearchOnTheResultAndCompanyPages()
        {
            var search = StartSignedIn("teszt.elek", "Teszt1234");
            QuickSearch(search, "Malom");
            var results = AfterSearch<CompanySearchResultPage>();

            // A header search with a single hit replaces the result page, which leaves the
            // navigation stack.
            HeaderSearch(results, "Kovács");
            var company = Shown<CompanyPage>();
            WaitFor(() => Describe().Contains("Kovács és Társa Kft."));
            Assert.DoesNotContain(company.Navigation.NavigationStack, p => p is CompanySearchResultPage);

            // A header search from a company page with several hits opens a list, and the company
            // page leaves the stack.
            HeaderSearch(company, "Malomkert");
            Shown<CompanySearchResultPage>();
            Assert.DoesNotContain(Host.CurrentPage.Navigation.NavigationStack, p => p is CompanyPage);
        }

        [Fact]
        public void HeaderQuickSearchNeedsThreeCharactersAndTellsWhenNothingIsFound()
        {
            var search = StartSignedIn("teszt.elek", "Teszt1234");
            QuickSearch(search, "Malom");
            var results = AfterSearch<CompanySearchResultPage>();

            // Header search errors are shown as alerts on the current page instead of the search
            // page's label.
            HeaderSearch(results, "ab");
            CloseAlert(AppResources.TypeInAtLeastThreeCharacters);
            HeaderSearch(results, "Zzzqxw");
            CloseAlert(AppResources.NoResultForThisSearchPhrase);
            // After both refusals the result page is still the one shown.
            Assert.Same(results, Host.CurrentPage);
        }

        [Fact]
        public void OpenedCompanyIsListedAmongRecentCompaniesAndInTheHistoryAndReopens()
        {
            var search = StartAsSubscriber(out _);
            QuickSearch(search, "Kovács");
            AfterSearch<CompanyPage>();
            Back();

            var recent = Named<SfListView>(search, "listViewCompanyHistory");
            // The recent list fills after returning, so the wait covers both the layout showing
            // and exactly one row.
            WaitFor(() => Named<StackLayout>(search, "listViewCompanyHistoryLayout").IsVisible && recent.DataSource.DisplayItems.Count == 1);
            recent.SendItemTapped(recent.DataSource.DisplayItems[0]);
            Shown<CompanyPage>();
            WaitFor(() => Describe().Contains("Kovács és Társa Kft."));
            Back();

            // A new start lists it too; "all history" opens the whole list.
            Start();
            search = Shown<MainSearchPage>();
            recent = Named<SfListView>(search, "listViewCompanyHistory");
            WaitFor(() => recent.DataSource.DisplayItems.Cast<CompanyHistoryViewModel>().Any(c => c.Id == "0109123456"));
            // The first StackLayout with a recognizer inside the recent list is taken as the link
            // to the whole history.
            Tap((View)Descendants(recent).OfType<StackLayout>().First(l => l.GestureRecognizers.Count > 0));
            var history = Shown<CompanySearchHistoryPage>();
            var list = Named<SfListView>(history, "listView");
            WaitFor(() => list.DataSource.DisplayItems.Count == 1);
            list.SendItemTapped(list.DataSource.DisplayItems[0]);
            Shown<CompanyPage>();
            WaitFor(() => Describe().Contains("Kovács és Társa Kft."));
        }

        [Fact]
        public void SaveCompanyFromItsPageThenOpenItFromSavedCompanies()
        {
            var search = StartAsSubscriber(out _);
            QuickSearch(search, "Kovács");
            var company = AfterSearch<CompanyPage>();

            // The save icon's parent carries the tap recognizer.
            Tap((View)Named<Label>(company, "SaveCompanyMenuIcon").Parent);
            CloseAlert(AppResources.CompanySaveSuccessful);
            Back();

            // The saved companies link sits next to the recent list's layout and is found by its
            // resource text.
            Tap(Tappable((StackLayout)Named<StackLayout>(search, "listViewCompanyHistoryLayout").Parent, AppResources.SavedCompanies));
            var saved = Shown<SavedCompaniesPage>();
            var list = Named<SfListView>(saved, "listView");
            WaitFor(() => list.DataSource.DisplayItems.Count == 1);
            list.SendItemTapped(list.DataSource.DisplayItems[0]);
            Shown<CompanyPage>();
            WaitFor(() => Describe().Contains("Kovács és Társa Kft."));
        }

        [Fact]
        public void SaveCompanyTellsWhenAlreadySavedOrTheListIsFull()
        {
            var search = StartAsSubscriber(out var account);
            QuickSearch(search, "Kovács");
            var company = AfterSearch<CompanyPage>();
            var save = (View)Named<Label>(company, "SaveCompanyMenuIcon").Parent;

            // Favourites are set on the server account directly, so the app's next save meets a
            // list that already holds the company.
            account.Favourites.Add("0109123456");
            Tap(save);
            CloseAlert(AppResources.CompanyAlreadySaved);

            account.Favourites.Clear();
            // Constants.MaxSavedCompanies new Cids fill the list to its limit; saving one more is
            // refused and the list is left without it.
            account.Favourites.AddRange(AddFirms("Kedvencáru", Constants.MaxSavedCompanies).Select(f => f.Cid));
            Tap(save);
            CloseAlert(AppResources.MaxSavedCompaniesAlert);
            Assert.DoesNotContain("0109123456", account.Favourites);
        }
    }
}
