/*
 * Runs the app headlessly through AppHarness and uses it as a user would: starting it, opening
 * pages from the slide-in menu, tapping and clicking visible controls, then checking pages,
 * alerts, stored preferences and what the harness's Server received. The navigation helpers
 * (SignedIn, ContinueWithoutSignIn, OpenFromMenu, Back, ChooseLanguage) repeat the same user steps
 * in each test. The finder helpers walk the logical tree with All and keep only elements that
 * Shows reports as visible, so hidden duplicates of a text are skipped. SharedPreferences,
 * MessageHistory, Server and AppResources.Culture are static and outlive a test, so tests either
 * reset them or restore what they change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using HeadlessPlatform;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.SharedPreferences;
using Melleno.Models.ViewModels;
using Melleno.Pages;
using Melleno.Pages.Company;
using Melleno.Resx;
using Melleno.Views;
using Syncfusion.ListView.XForms;
using Syncfusion.SfNavigationDrawer.XForms;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Melleno.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test and calls Dispose after it, so the culture is
    /// reset after every test.
    /// </summary>
    public class MenuTests : AppHarness, IDisposable
    {
        // The language page sets the static resource culture; the next test starts with the device's.
        public void Dispose()
        {
            // With a null culture, the generated resource class looks texts up in the current UI
            // culture.
            AppResources.Culture = null;
        }

        [Fact]
        public void PremiumOfferKeepsChosenProductsAndSendsTheRequest()
        {
            var offer = OpenFromMenu<PremiumPromotionPage>(SignedIn(), AppResources.PremiumSubscriptionCapital);
            // No products have been chosen yet, so the empty-selection notice is visible.
            Assert.True(Shows(Named<View>(offer, "NoProductsSelectedNotification")));

            // Ready keeps the ticks and stores them.
            Tap(TappableWith(offer, AppResources.SelectProducts));
            var list = Shown<PremiumProductListPage>();
            Click(CheckBox(list, AppResources.ProductReport));
            Click(CheckBox(list, AppResources.ProductTimeline));
            Tap(TappableWith(list, AppResources.Ready));
            Shown<PremiumPromotionPage>();
            // The chips show the chosen products in this order, and each choice is also saved as a
            // preference flag.
            Assert.Equal(new[] { AppResources.ProductReport, AppResources.ProductTimeline }, Chips(offer));
            Assert.True(SharedPreferences.ProductReport && SharedPreferences.ProductTimeline);

            // Cancel restores them.
            Tap(TappableWith(offer, AppResources.SelectProducts));
            list = Shown<PremiumProductListPage>();
            // Report is unticked and Balance is ticked, and then Cancel is tapped; both changes
            // must be undone.
            Click(CheckBox(list, AppResources.ProductReport));
            Click(CheckBox(list, AppResources.ProductBalance));
            Tap(TappableWith(list, AppResources.Cancel));
            Shown<PremiumPromotionPage>();
            Assert.Equal(new[] { AppResources.ProductReport, AppResources.ProductTimeline }, Chips(offer));
            Assert.False(SharedPreferences.ProductBalance);

            Named<Entry>(offer, "EmailEntry").Text = "ajanlat@pelda.example";
            Named<Entry>(offer, "PhoneEntry").Text = "+36 1 555 0101";
            // With a valid email and stored products, the request goes to the server and a
            // confirmation alert is shown.
            Click(ButtonWith(offer, AppResources.RequestForCapital));
            Assert.Contains(AppResources.RequestingOfferConfirmationText, AlertShown());
            var sent = Server.Offers.Last();
            // The sent text starts with the email on its own line, followed by the user name and
            // the chosen products by their names, comma separated.
            Assert.StartsWith("ajanlat@pelda.example\n", sent);
            Assert.Contains("username: teszt.elek", sent);
            Assert.Contains("products: Riport, Idővonal", sent);
        }

        [Fact]
        public void PremiumOfferRefusesABadEmailAndNoProduct()
        {
            var offer = OpenFromMenu<PremiumPromotionPage>(SignedIn(), AppResources.PremiumSubscriptionCapital);
            // Recorded first, so the final assertion shows that neither rejected attempt reached
            // the server.
            var offers = Server.Offers.Count;

            // The email has no "@" and must be refused before any product check.
            Named<Entry>(offer, "EmailEntry").Text = "ajanlat.pelda.example";
            Click(ButtonWith(offer, AppResources.RequestForCapital));
            // AlertShown gives the title and message joined by " | ".
            Assert.Equal(AppResources.EmailFormatError + " | " + AppResources.PleaseCheckThatYouHaveEnteredTheCorrectEmailAddress, AlertShown());
            // Dismisses the alert before the next attempt.
            Host.AnswerAlert(false);

            Named<Entry>(offer, "EmailEntry").Text = "ajanlat@pelda.example";
            Click(ButtonWith(offer, AppResources.RequestForCapital));
            // With a valid email and no product chosen, the second check fires.
            Assert.Equal(AppResources.PremiumSubscriptionCapital + " | " + AppResources.SelectAtLeastOneProduct, AlertShown());
            Assert.Equal(offers, Server.Offers.Count);
        }

        [Fact]
        public void NotificationsListMarketingAndTechnicalMessagesAndOpenOneToRead()
        {
            var list = OpenFromMenu<NotificationListPage>(SignedIn(), AppResources.Notifications);
            var listView = Named<SfListView>(list, "listView");
            // The list is filled asynchronously after the server answers, so the items are read
            // only once they are set.
            WaitFor(() => listView.ItemsSource != null);
            var items = listView.ItemsSource.Cast<NotificationListModel>().ToList();
            // The titles come in the server's order, in the language the app sends, so each
            // expected Hungarian title goes through Localized.
            Assert.Equal(new[] { "Új funkció: idővonal", "Tervezett karbantartás", "Prémium előfizetés kedvezménnyel", "Megújult a Melleno" }.Select(Localized), items.Select(i => i.DisplayName));

            listView.SendItemTapped(items[1]);
            var page = Shown<NotificationPage>();
            var webView = Named<WebView>(page, "webView");
            WaitFor(() => webView.Source is HtmlWebViewSource);
            Assert.Contains(Localized("Tervezett karbantartás"), ((HtmlWebViewSource)webView.Source).Html);
            // Opening the message also records it as read; the test waits until message 3 is in
            // the read list.
            WaitFor(() => MessageHistory.ReadMessages.Contains(3));
        }

        [Fact]
        public void AnEmptyNotificationListShowsItsLabel()
        {
            var search = SignedIn();
            // A copy taken before removing, so the finally block can restore the full set for
            // later tests that share Server.Data.
            var messages = Server.Data.Messages.ToList();
            // Removes the three message types the notification list shows, so it comes back empty.
            Server.Data.Messages.RemoveAll(m => m.Type == "marketing" || m.Type == "techinfo" || m.Type == "newsletter");
            try
            {
                var list = OpenFromMenu<NotificationListPage>(search, AppResources.Notifications);
                WaitFor(() => Shows(Named<Label>(list, "EmptyListLabel")));
                Assert.False(Named<SfListView>(list, "listView").IsVisible);
                // Describe lists the visible texts, so this checks that the empty-list text is
                // actually on screen.
                Assert.Contains(AppResources.NotificationListIsEmpty, Describe());
            }
            finally
            {
                Server.Data.Messages.Clear();
                Server.Data.Messages.AddRange(messages);
            }
        }

        [Fact]
        public void ChosenLanguageChangesTheTextsAndTheServerLanguageAndIsKept()
        {
            // Row 0 saves language 1, row 2 saves 3 and row 1 saves 2: the stored value is the row
            // index plus one.
            var search = ChooseLanguage(SignedIn(), 0, "hu");
            Assert.Equal(1, SharedPreferences.ProgramLanguage);
            ShowsLanguage(search, "hu", "Tervezett karbantartás");

            // The next start keeps it.
            Start();
            search = Shown<MainSearchPage>();
            ShowsLanguage(search, "hu", "Tervezett karbantartás");

            // The server answers in English to any language but Hungarian.
            search = ChooseLanguage(search, 2, "de");
            Assert.Equal(3, SharedPreferences.ProgramLanguage);
            ShowsLanguage(search, "de", "Planned maintenance");

            search = ChooseLanguage(search, 1, "en");
            Assert.Equal(2, SharedPreferences.ProgramLanguage);
            ShowsLanguage(search, "en", "Planned maintenance");
        }

        [Fact]
        public void MenuRowsAndInformationGoWhereTheCodeSendsThem()
        {
            var search = SignedIn();
            var drawer = Named<SfNavigationDrawer>(search, "SlideInMenu");

            // Home on the search page only closes the menu.
            OpenMenu(search);
            Tap(TappableWith(search, AppResources.Homepage));
            Assert.False(drawer.IsOpen);
            Assert.Same(search, Host.CurrentPage);

            var information = OpenFromMenu<InformationPage>(search, AppResources.Information);
            // The version label joins the resource text and Constants.AppVersion with ": ".
            Assert.Equal(AppResources.ProgramVersion + ": " + Constants.AppVersion, Named<Label>(information, "ProgramVersion").Text);
            // A user without a subscription sees the premium panel on this page.
            Assert.True(Shows(Named<View>(information, "InfoPage_GalralorTimeLine_Premium")));
            // Its header searches companies.
            Tap(TappableWith(information, "\uF349"));
            var entry = Named<Entry>(information, "SearchEntry");
            Assert.True(Shows(entry));
            // Two characters are too few, so completing the entry gives an alert and no search.
            entry.Text = "Ré";
            entry.SendCompleted();
            Assert.Equal(AppResources.NotEnoughData + " | " + AppResources.TypeInAtLeastThreeCharacters, AlertShown());
            Host.AnswerAlert(false);
            // A longer name starts the search and opens the company page.
            entry.Text = "Kovács";
            entry.SendCompleted();
            Shown<CompanyPage>();
            // Two presses go back from the company page to information, then to the search page.
            Back(information);
            Back(search);

            OpenFromMenu<LanguageSelectionPage>(search, AppResources.LanguageSelection);
            Back(search);
            OpenFromMenu<NotificationListPage>(search, AppResources.Notifications);
            Back(search);
            // Signed in: the purchases of the user.
            OpenFromMenu<AvailableInAppProductsForUserPage>(search, AppResources.PreviousPurchases);
            Back(search);

            // Rows that need a subscription lead to the premium offer.
            OpenFromMenu<PremiumPromotionPage>(search, AppResources.SavedCompanies);
            Back(search);
            OpenFromMenu<PremiumPromotionPage>(search, AppResources.CompanySearchHistory);
            Back(search);
            // Every page opened from the menu leaves the drawer closed after returning.
            Assert.False(drawer.IsOpen);
        }

        [Fact]
        public void SubscriberRowsOpenTheirPagesAndPurchasesAskForAPurchaseLogin()
        {
            // Adds a subscriber with one right, so the user counts as premium.
            Server.AddSubscriber("menu.elofizeto", "Menu1234", new[] { "CegKivonat" });
            var search = SignedIn("menu.elofizeto", "Menu1234");
            Assert.True(App.CurrentUser.IsPremium);
            var menu = Named<SfNavigationDrawer>(search, "SlideInMenu").DrawerSettings.DrawerContentView;
            // For a premium user, the premium offer button is still in the menu but hidden.
            Assert.False(All(menu).OfType<Button>().Single(b => b.Text == AppResources.PremiumSubscriptionCapital).IsVisible);
            OpenFromMenu<SavedCompaniesPage>(search, AppResources.SavedCompanies);
            Back(search);
            OpenFromMenu<CompanySearchHistoryPage>(search, AppResources.CompanySearchHistory);
            Back(search);

            // Without any sign-in, the purchases row asks for the purchase login first, then shows
            // the purchases; after a purchase login the next start asks with the shorter page.
            SharedPreferences.RememberMe = false;
            search = ContinueWithoutSignIn();
            var light = OpenFromMenu<LoginLightPageTabbed>(search, AppResources.PreviousPurchases);
            Named<Entry>(light, "EmailEntry").Text = "vasarlo@pelda.example";
            Named<Entry>(light, "PasswordEntry").Text = "Vasarlas1";
            // The tabbed page can hold more than one login button, so the first visible one is
            // used.
            Click(All(light).OfType<SfButton>().First(b => Shows(b) && b.Text == AppResources.LoginCapital));
            Shown<AvailableInAppProductsForUserPage>();
            search = ContinueWithoutSignIn();
            OpenFromMenu<LoginLightNotFirstLogin>(search, AppResources.PreviousPurchases);
        }

        [Fact]
        public void DeveloperTestPageSwitchesChangeTheUserStateTheyName()
        {
            var test = OpenTestPage(SignedIn());
            // The switches start from the current user's state: signed in, with no rights.
            Assert.True(Named<SfCheckBox>(test, "IsLoggedInCheckBox").IsChecked);
            Assert.False(Named<SfCheckBox>(test, "CegkivonatCheckBox").IsChecked);

            // Ticking a right switch sets exactly that right on the current user, which makes the
            // user premium.
            Click(Named<SfCheckBox>(test, "CegkivonatCheckBox"));
            Assert.Equal(new[] { Rights.CegKivonat }, App.CurrentUser.Rights);
            Assert.True(App.CurrentUser.IsPremium);
            Click(Named<SfCheckBox>(test, "SzemelyesKapcsHaloCheckBox"));
            Assert.True(App.CurrentUser.SzemelyesKapcsHaloEnabled);
            Assert.Contains(Rights.SzemelyesKapcsHalo, App.CurrentUser.Rights);
            Click(Named<SfCheckBox>(test, "CegkivonatCheckBox"));
            Click(Named<SfCheckBox>(test, "SzemelyesKapcsHaloCheckBox"));
            // Unticking both switches clears the rights, and the premium flag and the flag tied to
            // that right both go back to false.
            Assert.Empty(App.CurrentUser.Rights);
            Assert.False(App.CurrentUser.IsPremium);
            Assert.False(App.CurrentUser.SzemelyesKapcsHaloEnabled);

            Click(Named<SfCheckBox>(test, "IsLoggedInCheckBox"));
            Assert.False(App.CurrentUser.IsLoggedIn);
            Click(Named<SfCheckBox>(test, "LogToListCheckBox"));
            // The log switch is stored as the "LogToList" preference, so it outlives the page.
            Assert.True(Preferences.Get("LogToList", false));

            // Reopened, the page shows the state it holds.
            Back(MainSearchPage.MyMainSearchPage);
            test = OpenTestPage(MainSearchPage.MyMainSearchPage);
            Assert.False(Named<SfCheckBox>(test, "IsLoggedInCheckBox").IsChecked);
            // A new test page reads the changed state back into its switches.
            Assert.True(Named<SfCheckBox>(test, "LogToListCheckBox").IsChecked);
        }

        [Fact]
        public void DiagramTesterLoadsTheGraphPage()
        {
            // Adds a subscriber with the right the diagram page needs.
            Server.AddSubscriber("diagram.elemzo", "Diagram1234", new[] { "CegElemzes" });
            var test = OpenTestPage(SignedIn("diagram.elemzo", "Diagram1234"));
            Click(ButtonWith(test, "Open Diagram tester"));
            var tester = Shown<DiagramTester>();
            var webView = Named<WebView>(tester, "webView");
            WaitFor(() => webView.Source is HtmlWebViewSource);
            var source = (HtmlWebViewSource)webView.Source;
            // The diagram HTML is loaded with the server's graphs path as its base URL.
            Assert.EndsWith("/rest/v1/melleno/graphs/0000000000/", source.BaseUrl);
            Assert.Contains("<h2>Saját tőke</h2><svg", source.Html);
        }

        [Fact]
        public async System.Threading.Tasks.Task LogPageCopiesAndMailsTheLog()
        {
            var test = OpenTestPage(SignedIn());
            // Logging to the list must be on, so the test crash is recorded for the log page.
            Click(Named<SfCheckBox>(test, "LogToListCheckBox"));
            Click(ButtonWith(test, "Generate Test Crash"));
            Click(ButtonWith(test, "Show LOG Page"));
            var log = Shown<LogPage>();
            Assert.Contains("Test Appcenter error", Describe());

            // The count before the tap marks where the new device request will be added.
            var requests = DeviceRequests.Log.Count;
            Tap(TappableWith(log, "\uF497"));
            WaitFor(() => DeviceRequests.Log.Count > requests);
            // The first request added after the tap, found at the index equal to the earlier
            // count.
            var mail = DeviceRequests.Log[requests];
            Assert.StartsWith("Email: to support@company.example; subject Cégtár app logs;", mail);
            var file = Path.Combine(FileSystem.CacheDirectory, "melleno_logs.txt");
            // The mail's attachment is the log file written to the cache directory.
            Assert.EndsWith("attachments " + file, mail);
            Assert.Contains("Test Appcenter error", File.ReadAllText(file));
            // The same log text is put on the clipboard and in the file.
            Assert.Equal(File.ReadAllText(file), await Clipboard.GetTextAsync());
        }

        // ---- navigation as a user does it ----

        /// <summary>Signs in with "remember me" stored, past the tutorial and the unread message.</summary>
        static MainSearchPage SignedIn(string user = "teszt.elek", string password = "Teszt1234")
        {
            // The first start shows the tutorial and the second shows the unread marketing
            // message.
            Start();
            Shown<TutorialPage>();
            Start();
            Shown<MarketingMessagePage>();
            // Waits until message 1 is recorded as read, so later starts skip the message page.
            WaitFor(() => MessageHistory.ReadMessages.Contains(1));
            SharedPreferences.RememberMe = true;
            SharedPreferences.LastUsedUserName = user;
            SharedPreferences.LastUsedPassword = password;
            // The third start signs in with the stored credentials and lands on the search page.
            Start();
            return Shown<MainSearchPage>();
        }

        static MainSearchPage ContinueWithoutSignIn()
        {
            // This expects the login page, so remember-me must be off or no user stored.
            Start();
            var login = Shown<LoginPage>();
            // This button is found by its fixed text and not by a resource.
            Click(All(login).OfType<SfButton>().First(b => b.Text == "CÉGTÁR LIGHT"));
            return Shown<MainSearchPage>();
        }

        static void OpenMenu(MainSearchPage search)
        {
            // The menu icon is found by its glyph and must open the drawer.
            Tap(TappableWith(search, "\uF35C"));
            Assert.True(Named<SfNavigationDrawer>(search, "SlideInMenu").IsOpen);
        }

        static T OpenFromMenu<T>(MainSearchPage search, string row) where T : Page
        {
            OpenMenu(search);
            var menu = Named<SfNavigationDrawer>(search, "SlideInMenu").DrawerSettings.DrawerContentView;
            // Menu rows are either Buttons or tappable labels; Button is tried first without
            // requiring it, then TappableWith, which fails the test if neither exists.
            var button = ButtonWith(menu, row, false);
            if (button != null)
            {
                Click(button);
            }
            else
            {
                Tap(TappableWith(menu, row));
            }
            return Shown<T>();
        }

        /// <summary>No menu row leads to TestPage; it is pushed as its only caller, SlideInMenuContent.TESTClicked, does.</summary>
        static TestPage OpenTestPage(MainSearchPage search)
        {
            search.Navigation.PushAsync(new TestPage(SlideInMenuContent._dependencyContainer));
            return Shown<TestPage>();
        }

        /// <summary>The device's back button.</summary>
        static void Back(Page to)
        {
            // The press goes to the app's main page, and navigation finishes asynchronously, so
            // the helper waits until the given page is current.
            Application.Current.MainPage.SendBackButtonPressed();
            WaitFor(() => Host.CurrentPage == to);
        }

        static MainSearchPage ChooseLanguage(MainSearchPage search, int row, string culture)
        {
            var page = OpenFromMenu<LanguageSelectionPage>(search, AppResources.LanguageSelection);
            var languages = Named<ListView>(page, "LanguageListView");
            // Selects the language row as a tap would, before saving.
            languages.NotifyRowTapped(row, null);
            Click(All(page).OfType<SfButton>().First(b => b.Text == AppResources.SaveCapital));
            // Saving replaces the main page with a new instance, so the old reference is stale and
            // the new one is returned.
            WaitFor(() => Host.CurrentPage is MainSearchPage shown && shown != search);
            // The resource culture is switched to the chosen language.
            Assert.Equal(culture, AppResources.Culture.Name);
            return (MainSearchPage)Host.CurrentPage;
        }

        /// <summary>The page's own texts, its menu's, and the server's answer (the second notification's title).</summary>
        static void ShowsLanguage(MainSearchPage search, string culture, string serverTitle)
        {
            // The expected text is looked up for the given culture directly, independent of
            // AppResources.Culture.
            Assert.Equal(Text("HomepageHeaderLightText", culture), Named<Label>(search, "HomepageHeaderText").Text);
            // The menu row is found by its text in the new language, which shows the menu was
            // rebuilt too.
            var list = OpenFromMenu<NotificationListPage>(search, Text("Notifications", culture));
            var listView = Named<SfListView>(list, "listView");
            WaitFor(() => listView.ItemsSource != null);
            // The server's title for the second notification shows the language the server
            // answered in.
            Assert.Equal(serverTitle, listView.ItemsSource.Cast<NotificationListModel>().ElementAt(1).DisplayName);
            Back(search);
        }

        // ---- finding what the user sees ----

        static IEnumerable<Element> All(Element root)
        {
            // Yields a depth-first pre-order, lazily, so parents come before their children; the
            // root itself is not included.
            foreach (var child in ((IElementController)root).LogicalChildren)
            {
                yield return child;
                foreach (var element in All(child))
                {
                    yield return element;
                }
            }
        }

        static bool Shows(Element element)
        {
            // Walks up through the parents; any invisible VisualElement on the way hides the
            // element, and reaching a null parent means it is shown.
            for (var e = element; e != null; e = e.Parent)
            {
                if (e is VisualElement visual && !visual.IsVisible)
                {
                    return false;
                }
            }
            return true;
        }

        static View TappableWith(Element root, string text)
        {
            // A container with a tap gesture also matches when a label inside it has the text; in
            // pre-order the innermost match comes last, so for a tappable Grid holding a tappable
            // Frame with the label, LastOrDefault returns the Frame.
            var found = All(root).OfType<View>().LastOrDefault(v => Shows(v) && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()
                && (v is Label label && label.Text == text || All(v).OfType<Label>().Any(l => l.Text == text)));
            // The failure message lists what is on screen, to show what was found instead.
            Assert.True(found != null, "no tappable " + text + " in " + Describe());
            return found;
        }

        static Button ButtonWith(Element root, string text, bool required = true)
        {
            var found = All(root).OfType<Button>().FirstOrDefault(b => Shows(b) && b.Text == text);
            // With required false, a missing button returns null and does not fail the test.
            Assert.True(found != null || !required, "no button " + text + " in " + Describe());
            return found;
        }

        static SfCheckBox CheckBox(Page page, string text)
        {
            // Matches hidden checkboxes too, and throws if none has the text.
            return All(page).OfType<SfCheckBox>().First(c => c.Text == text);
        }

        static string[] Chips(PremiumPromotionPage offer)
        {
            // Collects the label texts inside each chip, in the order of the children.
            return Named<Layout<View>>(offer, "PremiumProductChipsLayout").Children.SelectMany(c => All(c).OfType<Label>().Select(l => l.Text)).ToArray();
        }

        static string Text(string key, string culture)
        {
            // Reads the resource for the given culture whatever culture the app is using.
            return AppResources.ResourceManager.GetString(key, new CultureInfo(culture));
        }

        /// <summary>The server's Hungarian text as it answers the app's language.</summary>
        static string Localized(string hungarian)
        {
            // Only these four titles are mapped; any other title throws on lookup.
            var english = new Dictionary<string, string>
            {
                ["Új funkció: idővonal"] = "New feature: timeline",
                ["Tervezett karbantartás"] = "Planned maintenance",
                ["Prémium előfizetés kedvezménnyel"] = "Premium subscription at a discount",
                ["Megújult a Melleno"] = "Melleno has been renewed",
            };
            // Language 1 is Hungarian, so the title is returned as it is; any other stored
            // language gets the English title.
            return SharedPreferences.ProgramLanguage == 1 ? hungarian : english[hungarian];
        }
    }
}
