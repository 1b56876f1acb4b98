/*
 * Drives the person search of the app end to end through a headless host. Each test signs in with
 * remembered credentials, opens the person tab, fills the search fields and follows the pages the
 * search opens, checking the text they show. PersonTab and OpenPerson do the setup, and Found
 * closes a message page that may come before the hit. Loaded and Network decide when the contact
 * network web view is ready. The constructor clears static history lists that outlive a single
 * test, so each test starts with no remembered people and no network path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HeadlessPlatform;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.SharedPreferences;
using Melleno.Models.ViewModels;
using Melleno.Pages;
using Melleno.Pages.Company;
using Melleno.Pages.Person;
using Melleno.Resx;
using Melleno.Views;
using Newtonsoft.Json;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Pickers;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;
using Xunit;

namespace Melleno.Tests
{
    public class PersonTests : AppHarness
    {
        public PersonTests()
        {
            // A new process starts with empty history and network path lists.
            PersonHistoryViewModel.List.Clear();
            // The short list is cleared on its own because it is static too and would otherwise
            // keep people opened by an earlier test in the same process.
            PersonHistoryViewModel.ShortList.Clear();
            // The network path is static as well; the path test expects exactly two steps, which
            // only holds when this list starts empty.
            KapcsHaloHistoryViewModel.List.Clear();
        }

        [Fact]
        public void SearchWithAllDetailsOpensTheOnePersonAndLocksTheNetworkWithoutRights()
        {
            // The plain account has no subscription rights, unlike the accounts Subscriber creates
            // with the network right.
            var tab = PersonTab("teszt.elek", "Teszt1234");
            // Without a subscription the history is not shown, and the light search is offered.
            Assert.Contains(AppResources.ToShowPersonSearchHistoryGoToPremium, Describe());
            // The history list is hidden through its parent container, so the parent's visibility
            // is what the assertion reads.
            Assert.False(((VisualElement)Named<StackLayout>(tab, "PersonHistoryListLayout").Parent).IsVisible);
            Named<Entry>(tab, "PersonNameEntry").Text = "Kovács Béla";
            Named<Entry>(tab, "MotherNameEntry").Text = "Szabó Ilona";
            // The birth date is a label that opens a date picker; setting the picker's date must
            // write it back as year-month-day, which the next assertion checks.
            Tap(Named<Label>(tab, "BirthDateEntry"));
            Named<SfDatePicker>(tab, "datepicker").Date = new DateTime(1968, 5, 12);
            Assert.Equal("1968-05-12", Named<Label>(tab, "BirthDateEntry").Text);
            Named<Entry>(tab, "AddressEntry").Text = "Budapest";
            // Name, mother's name, birth date and address together narrow the hits to one, so the
            // person page opens instead of a result list.
            Click(Named<Button>(tab, "SearchNotPremiumButton"));

            var page = Found<PersonPage>();
            Assert.Contains("Kovács Béla (" + AppResources.MotherNameShort + ": Szabó Ilona)", Describe());
            Assert.Contains("1117 Budapest", Describe());
            // Without a network right the server refuses the contact network.
            Assert.Equal(" | Your subscription does not include this service.", AlertShown());
            // When the network is refused, no web view is added, so the container stays empty.
            Assert.Empty(Named<StackLayout>(page, "LayoutForWebview").Children);
        }

        [Fact]
        public void SearchWithWrongOrMissingDetailsShowsItsMessage()
        {
            var tab = PersonTab("teszt.elek", "Teszt1234");
            Named<Entry>(tab, "PersonNameEntry").Text = "Kovács";
            Click(Named<Button>(tab, "SearchNotPremiumButton"));
            // A one-word name is refused with the mandatory-name message.
            Assert.Equal(" | " + AppResources.NameParameterIsMandatoryPS, AlertShown());
            // The alert is closed so that the next click can raise its own.
            Host.AnswerAlert(false);

            Named<Entry>(tab, "PersonNameEntry").Text = "Kovács Béla";
            Named<Entry>(tab, "AddressEntry").Text = "Szeged";
            Click(Named<Button>(tab, "SearchNotPremiumButton"));
            Assert.Equal(" | " + AppResources.NoResultForThisSearchPhrase, AlertShown());
            // No hit at this address, so neither the person page nor the result list is pushed.
            Assert.DoesNotContain(Host.CurrentPage.Navigation.NavigationStack, p => p is PersonPage || p is PersonSearchResultPage);
        }

        [Fact]
        public void ResultListOpensThePersonAndTheirCompany()
        {
            var tab = PersonTab("teszt.elek", "Teszt1234");
            Named<Entry>(tab, "PersonNameEntry").Text = "Kovács Béla";
            Click(Named<Button>(tab, "SearchNotPremiumButton"));

            var results = Found<PersonSearchResultPage>();
            // The count label shows the total number of hits.
            Assert.Contains("2 " + AppResources.Result, Describe());
            var rows = Rows(results);
            Assert.Equal(2, rows.Count);
            // Each company's revenue is the one of the year the list names: the second has none for it.
            Assert.Contains(AppResources.NetIncome + " (2024): 455 900", Describe());
            Assert.Contains(AppResources.NetIncome + " (2024): 0", Describe());

            // Sorted by name, then as stored: the first is the one whose mother is Szabó Ilona.
            Tap(PersonRow(rows[0]));
            Shown<PersonPage>();
            Assert.Contains("Szabó Ilona", Describe());
            // Back pops the page directly, so the result list underneath becomes current again.
            Back();

            Shown<PersonSearchResultPage>();
            Tap(CompanyRow(rows[0]));
            Shown<CompanyPage>();
            Assert.Contains("Kovács és Társa", Describe());
        }

        [Fact]
        public void ResultListLoadsMoreOnScrollingToTheEnd()
        {
            var tab = PersonTab("teszt.elek", "Teszt1234");
            Named<Entry>(tab, "PersonNameEntry").Text = "Nagy László";
            Click(Named<Button>(tab, "SearchNotPremiumButton"));

            var results = Found<PersonSearchResultPage>();
            Assert.Contains("12 " + AppResources.Result, Describe());
            // Only ten of the twelve hits are rendered at first; the rest come with the next page.
            Assert.Equal(10, Rows(results).Count);

            var scroll = Named<ScrollView>(results, "PersonListScrollView");
            // Scrolls to the bottom: content height minus view height, clamped at 0 when the
            // content fits, e.g. content 1500 and view 800 gives an offset of 700.
            scroll.SetScrolledPosition(0, Math.Max(0, scroll.ContentSize.Height - scroll.Height));
            // Twelve rows show that the second page was appended to the first ten rather than
            // replacing them.
            WaitFor(() => Rows(results).Count == 12);
            Assert.Contains("Oláh Erika", Describe());
        }

        [Fact]
        public void OpenedPersonIsListedInTheHistoryAndReopensWithTheirCompany()
        {
            // A subscriber gets the premium search button and a search history.
            var tab = PersonTab(Subscriber(), "Titok1234");
            Named<Entry>(tab, "PersonNameEntry").Text = "Horváth Gábor";
            Click(PremiumSearchButton(tab));
            Found<PersonPage>();
            Back();

            Shown<MainSearchPage>();
            // The history fills asynchronously after returning, so the test waits instead of
            // asserting at once.
            WaitFor(() => Named<StackLayout>(tab, "listViewPersonHistory").Children.Count == 1);
            Assert.True(Named<StackLayout>(tab, "PersonHistoryListLayout").IsVisible);
            Assert.Contains("Horváth Gábor", Describe());

            // The first stack in the history footer is the link to the full history page.
            Tap(Named<StackLayout>(tab, "PersonHistoryFooter").Children.OfType<StackLayout>().First());
            var history = Shown<PersonSearchHistoryPage>();
            var rows = Rows(history);
            Assert.Single(rows);
            Tap(PersonRow(rows[0]));
            Shown<PersonPage>();
            Assert.Contains("Kiss Mária", Describe());
            Back();

            Shown<PersonSearchHistoryPage>();
            Tap(CompanyRow(rows[0]));
            Shown<CompanyPage>();
            Assert.Contains("Kovács és Társa", Describe());
        }

        [Fact]
        public void LastOpenedPersonLeadsAFullRecentList()
        {
            // Five people were opened on earlier starts.
            var earlier = Enumerable.Range(1, 5).Select(i => new PersonListModel(new PersonElement { ID = 990 + i, Name = "Korábbi Személy " + i }, null));
            // The history file is written before Start so that the app loads these five entries
            // from storage at launch; Wait blocks until the write is done.
            StorageHelper.WriteTextAllAsync("PersonHistory.json", JsonConvert.SerializeObject(earlier)).Wait();
            var tab = PersonTab(Subscriber(), "Titok1234");
            var recent = Named<StackLayout>(tab, "listViewPersonHistory");
            WaitFor(() => recent.Children.Count == 5);

            Named<Entry>(tab, "PersonNameEntry").Text = "Horváth Gábor";
            Click(PremiumSearchButton(tab));
            Found<PersonPage>();
            Back();
            // The newly opened person must lead the list; the label only starts with the name
            // because more text follows it.
            WaitFor(() => Find<Label>(recent.Children[0]).Any(l => l.Text != null && l.Text.StartsWith("Horváth Gábor")));
            // The count stays at five, so the recent list keeps its length and the oldest entry
            // drops out.
            Assert.Equal(5, recent.Children.Count);
        }

        [Fact]
        public void NetworkLinksOpenTheCompanyThePersonOrTheCompanyNetwork()
        {
            var page = OpenPerson(Subscriber(), "Kovács Béla", "Szabó Ilona");
            var html = ((HtmlWebViewSource)Network(page).Source).Html;
            Assert.Contains("Contact network: Kovács Béla", html);
            // Links use the jumpds: and jumprd: schemes followed by a number, and both must appear
            // in the generated HTML.
            Assert.Contains("jumpds:0109123456", html);
            Assert.Contains("jumprd:1000002", html);

            // Follow raises the web view's navigating event as a tap on that link would, and the
            // app handles the link itself.
            Follow(Network(page), "jumpds:0109123456");
            Shown<CompanyPage>();
            Assert.Contains("Kovács és Társa", Describe());
            Back();

            // A null user reuses the running app's static search tab instead of restarting, so the
            // subscriber stays signed in.
            page = OpenPerson(null, "Kovács Béla", "Szabó Ilona");
            Follow(Network(page), "jumprd:1000002");
            // A different PersonPage instance shows that the link pushed a new page rather than
            // reloading this one.
            WaitFor(() => Host.CurrentPage is PersonPage other && other != page);
            Assert.Contains("Horváth Gábor", Describe());
            page = (PersonPage)Host.CurrentPage;
            WaitFor(() => Loaded(page));

            // A jumprd: link carrying the company's number also leads to the company page.
            Follow(Network(page), "jumprd:0109123456");
            Shown<CompanyPage>();
            Assert.Contains("Kovács és Társa", Describe());
        }

        [Fact]
        public void PathFullScreenAndSettingsOfThePersonNetwork()
        {
            var page = OpenPerson(Subscriber(), "Szabó Katalin", null);
            Follow(Network(page), "jumprd:1000002");
            WaitFor(() => Host.CurrentPage is PersonPage other && other != page);
            page = (PersonPage)Host.CurrentPage;
            WaitFor(() => Loaded(page));

            // The path shows the people visited, and a step reopens that person.
            Tap(Named<Label>(page, "KapcsHaloMenuText").Parent as View);
            var path = Named<StackLayout>(page, "KapcsHaloHistoryList").Children.Cast<Grid>().ToList();
            // Two steps: the person searched first and the one reached by the link.
            Assert.Equal(2, path.Count);
            Assert.Contains("Szabó Katalin", Describe());
            Assert.Contains("Horváth Gábor", Describe());
            Tap(path[0]);
            WaitFor(() => Host.CurrentPage is PersonPage other && other != page);
            page = (PersonPage)Host.CurrentPage;
            Assert.Contains("Tóth Erzsébet", Describe());
            WaitFor(() => Loaded(page));
            var html = ((HtmlWebViewSource)Network(page).Source).Html;
            // With default settings this text is absent from the network; after the settings
            // change below it must appear.
            Assert.DoesNotContain("megszűnt", html);

            Tap(Named<Label>(page, "FullscreenButton"));
            var full = Shown<KapcsHaloFullScreen>();
            // The full screen page shows exactly the same HTML as the embedded view.
            Assert.Equal(html, ((HtmlWebViewSource)Find<WebView>(full).Single().Source).Html);
            Back();

            // Settings: with former relationships too, the network is fetched again.
            Shown<PersonPage>();
            // The last label of the header opens the submenu that holds the settings item.
            Tap(Named<Grid>(page, "DefaultHeaderLayout").Children.OfType<Label>().Last());
            Tap(Named<StackLayout>(page, "SubmenuSettings"));
            var settings = Shown<Kapcsolati_halo_settings>();
            // Unchecking this box is the change after which the fetched network must contain the
            // text that was absent before.
            Named<SfCheckBox>(settings, "OnlyValidDataCheckBox").IsChecked = false;
            Tap(Find<Label>(settings).First(l => l.Text == AppResources.Apply));
            Shown<PersonPage>();
            // The web view is rebuilt when the settings apply, so Network can be null for a while;
            // the null check keeps the wait from throwing.
            WaitFor(() => Network(page) != null && ((HtmlWebViewSource)Network(page).Source).Html.Contains("megszűnt"));
            Assert.Contains("Régi Malom", ((HtmlWebViewSource)Network(page).Source).Html);
        }

        // ---- helpers ----

        static string Subscriber()
        {
            // A fresh user per call, named from the first 8 hex digits of a GUID, so accounts from
            // different tests do not collide.
            var user = "elofizeto." + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Grants the network right that the plain test account lacks.
            Server.AddSubscriber(user, "Titok1234", new[] { "KapcsHalo" });
            return user;
        }

        /// <summary>Starts with remembered credentials, closes the tutorial and opens the person tab.</summary>
        static SearchPerson PersonTab(string user, string password)
        {
            // Remembered credentials let Start sign in without going through the login page.
            SharedPreferences.RememberMe = true;
            SharedPreferences.LastUsedUserName = user;
            SharedPreferences.LastUsedPassword = password;
            Start();
            // The tutorial shown on start is closed with the back button.
            Shown<TutorialPage>().SendBackButtonPressed();
            var main = Shown<MainSearchPage>();
            var tabView = Named<SfTabView>(main, "tabView");
            // The tab header is found by its label text and tapped.
            Tap(Find<Label>(tabView).First(l => l.Text == AppResources.PersonName));
            // The tab's content becomes a SearchPerson only after the tap, so the test waits for
            // it before casting.
            WaitFor(() => Named<SfTabItem>(main, "SearchPersonTabItem").Content is SearchPerson);
            return (SearchPerson)Named<SfTabItem>(main, "SearchPersonTabItem").Content;
        }

        /// <summary>Searches one person by name (and mother's name) and waits for their network.</summary>
        static PersonPage OpenPerson(string user, string name, string mother)
        {
            // A null user keeps the current app and its static search tab; any other user restarts
            // the app signed in as that user.
            var tab = user == null ? SearchPerson.mySearchPerson : PersonTab(user, "Titok1234");
            Named<Entry>(tab, "PersonNameEntry").Text = name;
            Named<Entry>(tab, "MotherNameEntry").Text = mother;
            Click(PremiumSearchButton(tab));
            var page = Found<PersonPage>();
            WaitFor(() => Loaded(page));
            return page;
        }

        /// <summary>The search's own message is shown first, once; closing it shows the hit.</summary>
        static T Found<T>() where T : Page
        {
            // Waits until the expected page is current, or a message page is on top of a stack
            // that already holds it.
            WaitFor(() => Host.CurrentPage is T || Host.CurrentPage is MarketingMessagePage && Host.CurrentPage.Navigation.NavigationStack.Any(p => p is T));
            if (Host.CurrentPage is MarketingMessagePage message)
            {
                // Closing the message reveals the page beneath it.
                message.SendBackButtonPressed();
            }
            return Shown<T>();
        }

        static void Back()
        {
            // PopAsync is not awaited; the pump runs the pending work so the previous page is
            // current when Back returns.
            Host.CurrentPage.Navigation.PopAsync();
            Host.Pump();
        }

        static View PremiumSearchButton(SearchPerson tab)
        {
            // Of the search buttons, the premium one is the visible SfButton carrying the capital
            // search text.
            return Find<SfButton>(tab).First(b => b.IsVisible && b.Text == AppResources.SearchCapital);
        }

        /// <summary>The network has loaded: the full screen button shows with it.</summary>
        static bool Loaded(PersonPage page)
        {
            // Both must hold: the full screen button is visible and a visible web view exists.
            return Named<Label>(page, "FullscreenButton").IsVisible && Network(page) != null;
        }

        /// <summary>The network web view shown on the person page.</summary>
        static WebView Network(PersonPage page)
        {
            // Only a visible web view counts; null when there is none.
            return Named<StackLayout>(page, "LayoutForWebview").Children.OfType<WebView>().FirstOrDefault(w => w.IsVisible);
        }

        /// <summary>A tap on a link of the network page.</summary>
        static void Follow(WebView webView, string url)
        {
            ((IWebViewController)webView).SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, webView.Source, url));
            Host.Pump();
        }

        static List<StackLayout> Rows(Page page)
        {
            // The result list is the first layout with a bindable items source; each of its
            // children is one row stack.
            return Find<StackLayout>(page).First(l => BindableLayout.GetItemsSource(l) != null).Children.Cast<StackLayout>().ToList();
        }

        static View PersonRow(StackLayout row)
        {
            // Each row holds the person view first and the company view second.
            return row.Children[0];
        }

        static View CompanyRow(StackLayout row)
        {
            return row.Children[1];
        }

        static List<T> Find<T>(Element root) where T : Element
        {
            // Depth-first over logical children, each parent before its descendants; the root
            // itself is not included.
            var found = new List<T>();
            foreach (var child in ((IElementController)root).LogicalChildren)
            {
                if (child is T item)
                {
                    found.Add(item);
                }
                found.AddRange(Find<T>(child));
            }
            return found;
        }
    }
}
