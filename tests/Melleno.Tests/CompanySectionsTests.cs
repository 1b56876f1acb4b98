/*
 * Opens a company page for a remembered user and exercises the sections that need rights, and the
 * page's drawer. OpenCompany resets static CompanyPage state and the device request log. It then
 * sets the remembered credentials, optionally adds a subscriber holding the given rights plus
 * "CegRiport", and starts the app. Instead of searching, it reaches the app's private dependency
 * container by reflection and pushes a CompanyPage. Tests then switch tabs with ShowTab, wait for
 * content with Section or ShownWebView, and follow web view links with FollowLink. They read what
 * was handed to the device from DeviceRequests.Log through Requested, or change _subscriber's
 * rights and favourites while the page is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalralorServer;
using HeadlessPlatform;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.SharedPreferences;
using Melleno.Models.ViewModels;
using Melleno.Pages;
using Melleno.Pages.Company;
using Melleno.Pages.Person;
using Melleno.Resx;
using Melleno.Views.Company;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Pickers;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Melleno.Tests
{
    /// <summary>
    /// The company page's sections that need a right (balance sheets, documents, firm audit, contact
    /// sheet, contact network, timeline) and its drawer, through the real pages and the server
    /// stand-in.
    /// </summary>
    public class CompanySectionsTests : AppHarness
    {
        /// <summary>
        /// Account added by the latest OpenCompany call with rights; a later call without rights
        /// does not clear it.
        /// </summary>
        Account _subscriber;

        /// <summary>
        /// Starts the app for a remembered user (a new subscriber holding the rights, or the shipped
        /// account without rights when none are given) and opens the company page as a search hit does.
        /// </summary>
        CompanyPage OpenCompany(string cid, params string[] rights)
        {
            // What a new process starts with.
            CompanyPage.IdovonalSettingsViewModelTemp = new Idovonal_SettingsViewModel();
            // Cleared so that Requested and Assert.Empty see only requests made after this open,
            // including in tests that open two companies.
            DeviceRequests.Log.Clear();
            Preferences.Set("ShowTutorial", false);
            // The newsletter was read on an earlier start.
            StorageHelper.WriteTextAllAsync("ReadMessages.json", "[1]").Wait();
            SharedPreferences.RememberMe = true;
            SharedPreferences.LastUsedUserName = "teszt.elek";
            SharedPreferences.LastUsedPassword = "Teszt1234";
            // With rights given, the remembered credentials are replaced by a new account; the 32
            // hex digits of the GUID keep names distinct.
            if (rights.Length > 0)
            {
                SharedPreferences.LastUsedUserName = "elofizeto." + Guid.NewGuid().ToString("N");
                SharedPreferences.LastUsedPassword = "Elofizetes1";
                // Subscribers hold the report too; the sections come on top of it.
                _subscriber = Server.AddSubscriber(SharedPreferences.LastUsedUserName, SharedPreferences.LastUsedPassword, rights.Append("CegRiport"));
            }
            // The App instance is needed for the reflection step below.
            var app = Start();
            var search = Shown<MainSearchPage>();
            // The search page builds its person tab a moment after it shows.
            WaitFor(() => Named<Syncfusion.XForms.TabView.SfTabItem>(search, "SearchPersonTabItem").Content != null);
            // Reads the private "_dependencyContainer" field; if that field is renamed, GetField
            // returns null and GetValue throws NullReferenceException.
            var dc = (DependencyContainer)typeof(App).GetField("_dependencyContainer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app);
            var firm = Server.Firm(cid);
            // The short name is used when set, otherwise the full name, as the page title.
            search.Navigation.PushAsync(new CompanyPage(dc, firm.ShortName ?? firm.Name, firm.Seat, firm.Status, firm.Cid));
            var page = Shown<CompanyPage>();
            // Ten function buttons and some content mark the page as built; a different button
            // count keeps this wait from ending.
            WaitFor(() => Buttons(page).Count() == 10 && Content(page).Children.Count > 0);
            return page;
        }

        static IEnumerable<FunctionMenuButton> Buttons(CompanyPage page)
        {
            return Named<StackLayout>(page, "FunctionMenuButtonsLayout").Children.OfType<FunctionMenuButton>();
        }

        static StackLayout Content(CompanyPage page)
        {
            return Named<StackLayout>(page, "ContentLayout");
        }

        /// <summary>Taps the function button of a tab.</summary>
        static void ShowTab(CompanyPage page, FunctionButtonIdEnum id)
        {
            // Buttons are told apart by their view model's Id; First throws if no button has it.
            Tap(Buttons(page).First(b => ((FunctionMenuButtonViewModel)b.BindingContext).Id == id));
        }

        static T Section<T>(CompanyPage page) where T : View
        {
            // A tab replaces ContentLayout's children, so its section is recognized by the type of
            // the first child.
            WaitFor(() => Content(page).Children.FirstOrDefault() is T);
            return (T)Content(page).Children[0];
        }

        static Label LabelWith(Element root, string text)
        {
            // Exact text match; returns null when no label has it, which WaitForLabel turns into a
            // wait.
            return root.Descendants().OfType<Label>().FirstOrDefault(l => l.Text == text);
        }

        static Label WaitForLabel(Element root, string text)
        {
            WaitFor(() => LabelWith(root, text) != null);
            return LabelWith(root, text);
        }

        /// <summary>The HTML of the web view a page shows in LayoutForWebview, once it is there.</summary>
        static WebView ShownWebView(Page page)
        {
            // A visible web view with an HTML source means the section's HTML has been placed.
            WaitFor(() => Named<StackLayout>(page, "LayoutForWebview").Children.OfType<WebView>().Any(w => w.IsVisible && w.Source is HtmlWebViewSource));
            return Named<StackLayout>(page, "LayoutForWebview").Children.OfType<WebView>().First(w => w.IsVisible);
        }

        /// <summary>The web view that replaces the one shown before, once it is there.</summary>
        static WebView NextWebView(Page page, WebView before)
        {
            // Compared by reference with the earlier web view, so a page that puts a new WebView
            // in place is detected after a reload.
            Func<WebView> next = () => Named<StackLayout>(page, "LayoutForWebview").Children.OfType<WebView>().FirstOrDefault(w => w != before && w.IsVisible && w.Source is HtmlWebViewSource);
            WaitFor(() => next() != null);
            return next();
        }

        static string Html(WebView webView)
        {
            // The cast throws InvalidCastException for other source types; the callers wait for an
            // HTML source first.
            return ((HtmlWebViewSource)webView.Source).Html;
        }

        /// <summary>A link tapped in a web view: the platform asks the page through Navigating.</summary>
        static void FollowLink(WebView webView, string url)
        {
            ((IWebViewController)webView).SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, webView.Source, url));
            // Pumps so that the navigation the page's Navigating handler starts can run.
            Host.Pump();
        }

        /// <summary>Opens the drawer with the header's menu button and taps a row of it.</summary>
        static void DrawerRow(CompanyPage page, View row)
        {
            // The header's button label is matched by its exact one-character Text.
            Tap(LabelWith(page, "\uF1D9"));
            // Checked before tapping the row, so a failure shows whether the drawer or the row
            // failed.
            Assert.True(Named<Syncfusion.SfNavigationDrawer.XForms.SfNavigationDrawer>(page, "navigationDrawer").IsOpen);
            Tap(row);
        }

        static View RowOf(CompanyPage page, string labelName)
        {
            // The row's label sits in the tappable container, its parent.
            return (View)Named<Label>(page, labelName).Parent;
        }

        static string Alert()
        {
            // Reads the text before dismissing it; the text has the title, then " | ", then the
            // message.
            var text = AlertShown();
            Host.AnswerAlert(false);
            return text;
        }

        static string Requested(string prefix)
        {
            WaitFor(() => DeviceRequests.Log.Any(r => r.StartsWith(prefix)));
            // Last returns the newest matching request when a test causes several of the same
            // kind.
            return DeviceRequests.Log.Last(r => r.StartsWith(prefix));
        }

        static void Back()
        {
            Host.CurrentPage.Navigation.PopAsync();
            Host.Pump();
        }

        [Fact]
        public void BalanceSheetsListedByDateAndOpened()
        {
            // The subscriber holds the balance sheet right besides the report.
            var page = OpenCompany("0109123456", "MerlegTar");
            ShowTab(page, FunctionButtonIdEnum.Merlegtar);
            var view = Section<Merlegtar>(page);
            WaitForLabel(view, "2024.12.31");
            Assert.NotNull(LabelWith(view, "2023.12.31"));
            // Expanding shows the documents listed under each date, so they can be tapped.
            Tap(Named<StackLayout>(page, "ExpandAllLayout"));

            Tap(LabelWith(view, "Beszámoló 2024"));
            var pdf = Shown<PdfViewerPage>();
            Assert.Equal("Beszámoló 2024", Named<Label>(pdf, "TitleLabel").Text);
            // A PDF opens the viewer page, and the file is also handed to the device launcher
            // under its title.
            Assert.EndsWith("Beszámoló 2024.pdf", Requested("Launcher: file "));

            Back();
            Tap(LabelWith(view, "Kiegészítő melléklet 2024"));
            var web = Shown<WebContentViewerPage>();
            // A non-PDF document opens as HTML in the web content viewer.
            Assert.Contains("Átlagos statisztikai létszám: 38 fő.", Html(Named<WebView>(web, "ContentWebView")));
        }

        [Fact]
        public void DocumentsListedAndOpened()
        {
            var page = OpenCompany("0109123456", "Iratjegyzek");
            ShowTab(page, FunctionButtonIdEnum.Iratjegyzek);
            var view = Section<Iratjegyzek>(page);
            WaitForLabel(view, "Változásbejegyző végzés");
            // The injunction label is built from a resource prefix and the document's subject.
            Assert.NotNull(LabelWith(view, AppResources.Injuction + ": Székhelyváltozás"));

            Tap(LabelWith(view, "Társasági szerződés (egységes szerkezet)"));
            Shown<PdfViewerPage>();
            Assert.EndsWith("Társasági szerződés (egységes szerkezet).pdf", Requested("Launcher: file "));

            Back();
            Tap(LabelWith(view, "Változásbejegyző végzés"));
            var web = Shown<WebContentViewerPage>();
            Assert.Contains("székhelyének változását", Html(Named<WebView>(web, "ContentWebView")));
        }

        [Fact]
        public void RefusedListsAndDownloadsShowTheServerText()
        {
            // One subscriber holds both rights so that both lists load before they are taken away.
            var page = OpenCompany("0109123456", "MerlegTar", "Iratjegyzek");
            ShowTab(page, FunctionButtonIdEnum.Merlegtar);
            var balances = Section<Merlegtar>(page);
            WaitForLabel(balances, "2024.12.31");
            Tap(Named<StackLayout>(page, "ExpandAllLayout"));

            // The balance sheets leave the subscription while their list is shown.
            const string refused = " | Your subscription does not include this service.";
            // Removed on the server after the list is shown, so the next download request is
            // refused.
            _subscriber.Rights.Remove("MerlegTar");
            Tap(LabelWith(balances, "Beszámoló 2024"));
            // The alert has an empty title before the separator, followed by the server's text,
            // and the page stays put.
            Assert.Equal(refused, Alert());
            Assert.IsType<CompanyPage>(Host.CurrentPage);

            // So do the documents.
            ShowTab(page, FunctionButtonIdEnum.Iratjegyzek);
            var documents = Section<Iratjegyzek>(page);
            WaitForLabel(documents, "Változásbejegyző végzés");
            _subscriber.Rights.Remove("Iratjegyzek");
            Tap(LabelWith(documents, "Változásbejegyző végzés"));
            Assert.Equal(refused, Alert());
            Assert.IsType<CompanyPage>(Host.CurrentPage);

            // The list itself is refused now.
            ShowTab(page, FunctionButtonIdEnum.Merlegtar);
            balances = Section<Merlegtar>(page);
            // Reopening the tab requests the list again; the refusal alert shows and the section's
            // main content stays hidden.
            Assert.Equal(refused, Alert());
            Assert.False(Named<StackLayout>(balances, "MainContent").IsVisible);
        }

        [Fact]
        public void FirmAuditShowsStatusAndCategoryCardsWithLoadMore()
        {
            var page = OpenCompany("1309201122", "Cegellenorzo");
            ShowTab(page, FunctionButtonIdEnum.Cegellenorzo);
            var view = Section<Cegellenorzo>(page);
            WaitFor(() => Named<StackLayout>(view, "MainContent").IsVisible);
            // Status and category cards come from the firm audit data of this firm.
            Assert.Equal("Működik", Named<Label>(view, "CegAllapot").Text);
            Assert.NotNull(LabelWith(view, "KÖZBESZERZÉSEK"));
            Assert.NotNull(LabelWith(view, "Kiválással létrejött"));

            Func<int> procurements = () => view.Descendants().OfType<Label>().Count(l => l.Text != null && l.Text.StartsWith("Elnyert közbeszerzés"));
            // Ten procurement rows show at first; Load more adds the remaining 2 and hides itself
            // once nothing is left.
            Assert.Equal(10, procurements());
            var loadMore = view.Descendants().OfType<SfButton>().Single(b => b.Text == AppResources.LoadMore);
            Click(loadMore);
            Assert.Equal(12, procurements());
            Assert.False(loadMore.IsVisible);
        }

        [Fact]
        public void ContactSheetHandsTheContactsToTheDevice()
        {
            var page = OpenCompany("0109123456", "KapcsolatAdatlap");
            ShowTab(page, FunctionButtonIdEnum.Kapcsolattartasi_adatlap);
            var view = Section<Kapcsolattartasi_adatlap>(page);
            WaitForLabel(view, "+36 30 987 6543");
            Assert.NotNull(LabelWith(view, "Kovács Béla"));

            Tap(LabelWith(view, "+36 1 234 5678"));
            Assert.Equal("Launcher: tel:+36 1 234 5678", Requested("Launcher: tel:"));
            Tap(LabelWith(view, "info@kovacsestarsa.example"));
            Assert.Equal("Launcher: mailto:info@kovacsestarsa.example", Requested("Launcher: mailto:"));
            Tap(LabelWith(view, "www.kovacsestarsa.example"));
            Assert.Equal("Browser (External): http://www.kovacsestarsa.example/", Requested("Browser"));
            Tap(LabelWith(view, "1117 Budapest, Irinyi József utca 12."));
            Assert.Equal("Launcher: geo:0,0?q=1117 Budapest, Irinyi József utca 12.", Requested("Launcher: geo:"));

            // This number is copied to the clipboard instead of being dialled, and an empty-titled
            // alert says so.
            Tap(LabelWith(view, "+36 1 234 5679"));
            Assert.Equal(" | " + AppResources.CopiedToClipboard, Alert());
            Assert.Equal("+36 1 234 5679", Clipboard.GetTextAsync().Result);
        }

        [Fact]
        public void ContactNetworkShownAndItsLinksOpenCompaniesAndPeople()
        {
            var page = OpenCompany("0109123456", "KapcsHalo");
            ShowTab(page, FunctionButtonIdEnum.Kapcsolati_halo);
            var network = ShownWebView(page);
            Assert.Contains("Horváth Gábor", Html(network));
            // Company nodes carry "jumpds:" links with the firm's Cid.
            Assert.Contains("href=\"jumpds:1310112233\"", Html(network));

            // A company's data link opens the company on its report.
            FollowLink(network, "jumpds:1310112233");
            WaitFor(() => Host.CurrentPage is CompanyPage other && other != page);
            var company = (CompanyPage)Host.CurrentPage;
            WaitFor(() => Content(company).Children.FirstOrDefault() is Riport);
            Assert.Contains("Malomkert Sütőipari Zrt.", Host.Describe(company));

            // A company's node opens that company on its network.
            ShowTab(company, FunctionButtonIdEnum.Kapcsolati_halo);
            // "jumprd:" with a Cid opens that company on its network instead.
            FollowLink(ShownWebView(company), "jumprd:1309201122");
            WaitFor(() => Host.CurrentPage is CompanyPage other && other != company);
            var next = (CompanyPage)Host.CurrentPage;
            Assert.Contains("Németh Péter", Html(ShownWebView(next)));

            // A person's node opens the person.
            FollowLink(ShownWebView(next), "jumprd:1000004");
            Assert.Contains("Németh Péter", Host.Describe(Shown<PersonPage>()));
            Assert.Equal(new[] { typeof(MainSearchPage), typeof(PersonPage) }, Host.CurrentPage.Navigation.NavigationStack.Select(p => p.GetType()));

            // A network page naming a company with "valid" in its name is shown like any other.
            var novalid = new Firm { Cid = "0109777777", Name = "Novalid Informatikai Kft.", ShortName = "Novalid Kft.", Seat = "1011 Budapest, Fő utca 9.", Status = 1, StatusText = "Működik" };
            // Added directly and removed in finally, since this class has no Dispose to clean up
            // after it.
            Server.Data.Companies.Add(novalid);
            try
            {
                page = OpenCompany(novalid.Cid, "KapcsHalo");
                ShowTab(page, FunctionButtonIdEnum.Kapcsolati_halo);
                Assert.Contains("Novalid Kft.", Html(ShownWebView(page)));
            }
            finally
            {
                Server.Data.Companies.Remove(novalid);
            }
        }

        [Fact]
        public void ContactNetworkSettingsFullScreenAndZoom()
        {
            var page = OpenCompany("0109123456", "KapcsHalo");
            ShowTab(page, FunctionButtonIdEnum.Kapcsolati_halo);
            Assert.Contains("Horváth Gábor", Html(ShownWebView(page)));

            // Settings: without owners only the managers stay.
            DrawerRow(page, Named<StackLayout>(page, "SubmenuSettings"));
            var settings = Shown<Kapcsolati_halo_settings>();
            var owners = settings.Descendants().OfType<SfCheckBox>().First(c => c.Text == AppResources.OwnerConnections);
            Click(owners);
            Tap(LabelWith(settings, AppResources.Apply));
            Shown<CompanyPage>();
            WaitFor(() => !Html(ShownWebView(page)).Contains("Horváth Gábor"));
            Assert.Contains("Kovács Béla", Html(ShownWebView(page)));

            // Full screen shows the same network, whose links work there too.
            var buttons = Named<StackLayout>(page, "FullscreenButton");
            // FullscreenButton holds two tappable children: index 1 opens full screen and index 0
            // opens zoom.
            Tap((View)buttons.Children[1]);
            var full = Shown<KapcsHaloFullScreen>();
            var fullView = ShownWebView(full);
            // Full screen shows the same HTML as the page's own view, and its links open companies
            // as the page's do.
            Assert.Equal(Html(ShownWebView(page)), Html(fullView));
            FollowLink(fullView, "jumpds:0109123456");
            WaitFor(() => Host.CurrentPage is CompanyPage other && other != page);
            Back();

            // Zoom: the report page from the zoom address, full screen.
            Tap((View)buttons.Children[0]);
            var zoom = Shown<KapcsHaloFullScreen>();
            Assert.Contains("Kovács és Társa", Html(ShownWebView(zoom)));
            // The first label with a recognizer on the zoom page closes it and returns to the same
            // company page.
            Tap(zoom.Descendants().OfType<Label>().First(l => l.GestureRecognizers.Count > 0));
            Assert.Same(page, Shown<CompanyPage>());
        }

        [Fact]
        public void TooManyConnectionsAsksBeforeShowingThem()
        {
            var page = OpenCompany("0810100000", "KapcsHalo");
            ShowTab(page, FunctionButtonIdEnum.Kapcsolati_halo);
            // This firm has more connections than the app shows without asking, so it asks first.
            Assert.Contains("Show them all?", AlertShown());
            Host.AnswerAlert(false);
            WaitFor(() => !Named<ActivityIndicator>(page, "ActivityIndicator").IsVisible);
            Assert.False(Named<StackLayout>(page, "FullscreenButton").IsVisible);
            // Declining leaves no web view and hides the full-screen buttons.
            Assert.Empty(Named<StackLayout>(page, "LayoutForWebview").Children);

            // Switching to the report and back asks again, since the answer is not kept.
            ShowTab(page, FunctionButtonIdEnum.Report);
            ShowTab(page, FunctionButtonIdEnum.Kapcsolati_halo);
            AlertShown();
            Host.AnswerAlert(true);
            var network = ShownWebView(page);
            Assert.Contains("Alföld Kereskedelmi Kft.", Html(network));
            Assert.Contains("Dénes Gyula", Html(network));
        }

        [Fact]
        public void AddressConnectionsAskedForInTheSettingsAskBeforeShowingThem()
        {
            var page = OpenCompany("0809100001", "KapcsHalo");
            ShowTab(page, FunctionButtonIdEnum.Kapcsolati_halo);
            var shown = ShownWebView(page);
            // The first view, loaded without address connections, lacks them.
            Assert.DoesNotContain("azonos cím", Html(shown));

            // 54 companies share its seat, past the 50 the app lets through without asking.
            DrawerRow(page, Named<StackLayout>(page, "SubmenuSettings"));
            var settings = Shown<Kapcsolati_halo_settings>();
            Click(settings.Descendants().OfType<SfCheckBox>().First(c => c.Text == AppResources.AddressConnections));
            Tap(LabelWith(settings, AppResources.Apply));
            Shown<CompanyPage>();
            // 54 shared-seat connections exceed the 50 the app lets through without asking.
            Assert.Contains("54 address connections were found. Show them?", AlertShown());
            Host.AnswerAlert(false);
            // Declining still reloads the network without the address connections, so a new web
            // view replaces the old one.
            shown = NextWebView(page, shown);
            Assert.Contains("Bakony Tanácsadó Kft.", Html(shown));
            Assert.DoesNotContain("azonos cím", Html(shown));

            ShowTab(page, FunctionButtonIdEnum.Report);
            ShowTab(page, FunctionButtonIdEnum.Kapcsolati_halo);
            AlertShown();
            Host.AnswerAlert(true);
            // Accepting after reopening the tab adds them.
            Assert.Contains("azonos cím", Html(NextWebView(page, shown)));
        }

        [Fact]
        public void TimelineShownAndSettingsPickThePeriod()
        {
            // The timeline's five rights together show both negative and money-related events.
            var page = OpenCompany("1310112233", "IdoVonal", "IdoVonalPoz", "IdoVonalNeg", "IdoVonalTul", "IdoVonalPenz");
            ShowTab(page, FunctionButtonIdEnum.Idovonal);
            var timeline = Html(ShownWebView(page));
            Assert.Contains("Végrehajtási eljárás indult", timeline);
            Assert.Contains("Élelmiszeripari beruházás támogatása", timeline);

            DrawerRow(page, Named<StackLayout>(page, "SubmenuSettings"));
            var settings = Shown<Idovonal_settings>();
            // Narrowing the period drops the events outside it while those inside stay.
            PickDate(settings, 0, new DateTime(2025, 1, 1));
            PickDate(settings, 1, DateTime.Today);
            Tap(LabelWith(settings, AppResources.Apply));
            Shown<CompanyPage>();
            WaitFor(() => !Html(ShownWebView(page)).Contains("Élelmiszeripari beruházás támogatása"));
            Assert.Contains("Végrehajtási eljárás indult", Html(ShownWebView(page)));
        }

        /// <summary>Taps a date field of the timeline settings, then picks the date in the picker.</summary>
        static void PickDate(Page settings, int field, DateTime date)
        {
            // field 0 is the start date and 1 the end date; tapping the label opens the picker.
            var input = (Label)settings.Descendants().OfType<SfTextInputLayout>().ElementAt(field).InputView;
            Tap(input);
            // Single expects one date picker in the page, the one the tap just opened.
            settings.Descendants().OfType<SfDatePicker>().Single().Date = date;
            Host.Pump();
        }

        [Fact]
        public void TimelineSettingsCheckThePeriodAndTheRights()
        {
            var page = OpenCompany("1310112233", "IdoVonal");
            // The report gives the timeline its start: the founding date.
            WaitFor(() => CompanyPage.IdovonalSettingsViewModelTemp.StartDate != null);
            ShowTab(page, FunctionButtonIdEnum.Idovonal);
            ShownWebView(page);
            DrawerRow(page, Named<StackLayout>(page, "SubmenuSettings"));
            var settings = Shown<Idovonal_settings>();
            var apply = LabelWith(settings, AppResources.Apply);

            // A start not before the end is refused, and so is an end after today.
            Assert.Equal("2012-05-02", ((Label)settings.Descendants().OfType<SfTextInputLayout>().First().InputView).Text);
            PickDate(settings, 0, DateTime.Today);
            PickDate(settings, 1, DateTime.Today.AddDays(-1));
            Tap(apply);
            // A start date not before the end date and an end date after today each bring their
            // own error alert.
            Assert.Equal(AppResources.ErrorMessage + " | " + AppResources.EndDateCannotBeBiggerThanStartDate, Alert());
            PickDate(settings, 0, DateTime.Today.AddDays(-10));
            PickDate(settings, 1, DateTime.Today.AddDays(1));
            Tap(apply);
            Assert.Equal(AppResources.ErrorMessage + " | " + AppResources.EndDateCannotBeBiggerThanToday, Alert());

            // Positive information needs its own right: it is cleared, and checking it opens the offer.
            var positive = settings.Descendants().OfType<SfCheckBox>().First(c => c.Text == AppResources.PositiveInformation);
            // Without the positive information right, its box starts unchecked, and checking it
            // opens the premium offer.
            Assert.False(positive.IsChecked);
            Click(positive);
            Shown<PremiumPromotionPage>();
        }

        [Fact]
        public void DrawerSavesSharesAndHandsContactsToTheDevice()
        {
            var page = OpenCompany("0109123456", "KapcsolatAdatlap");
            // The contact data loads into a static field, and the drawer's rows use it, so this
            // waits for it first.
            WaitFor(() => CompanyPage.contactFormResponse.Response != null);

            DrawerRow(page, RowOf(page, "SaveCompanyMenuText"));
            // The first save adds the Cid to the server account's favourites, and the second
            // reports it is already there.
            Assert.Equal(AppResources.SaveCompany + " | " + AppResources.CompanySaveSuccessful, Alert());
            Assert.Contains("0109123456", _subscriber.Favourites);
            DrawerRow(page, RowOf(page, "SaveCompanyMenuText"));
            Assert.Equal(AppResources.SaveCompany + " | " + AppResources.CompanyAlreadySaved, Alert());

            DrawerRow(page, RowOf(page, "ShareMenuText"));
            // Sharing opens the browser with an address ending in the company's path.
            Assert.EndsWith("/ceg/0109123456", Requested("Browser"));
            DrawerRow(page, RowOf(page, "WebMenuText"));
            Assert.Equal("Browser (External): http://www.kovacsestarsa.example/", Requested("Browser"));
            DrawerRow(page, RowOf(page, "PhoneMenuText"));
            // The drawer's phone row hands both numbers joined by ", " in one tel: request.
            Assert.Equal("Launcher: tel:+36 1 234 5678, +36 30 987 6543", Requested("Launcher: tel:"));
            DrawerRow(page, RowOf(page, "EmailMenuText"));
            Assert.Equal("Launcher: mailto:info@kovacsestarsa.example", Requested("Launcher: mailto:"));
            DrawerRow(page, (View)LabelWith(page, AppResources.CompanyHeadquarters).Parent);
            Assert.Equal("Launcher: geo:0,0?q=1117 Budapest, Irinyi József utca 12.", Requested("Launcher: geo:"));
        }

        [Fact]
        public void WithoutRightsTheSectionsAreLockedAndTheDrawerOnlyCloses()
        {
            // A subscriber saw another company's contacts earlier in the same process.
            OpenCompany("0810100000", "KapcsolatAdatlap");
            WaitFor(() => CompanyPage.contactFormResponse.Response != null);
            var page = OpenCompany("0109123456");
            // Without rights the page shows the light report.
            Assert.IsType<Riport_light>(Content(page).Children[0]);
            // A locked tab leads to the products once they have come (the button turns green).
            var products = Named<VisualElement>(page, "ShowAvailableInAppProductsButton");
            // The products button turns to the "LoginGreenColor" resource once they have loaded;
            // before that, a locked tab would not lead to them.
            WaitFor(() => products.BackgroundColor == (Color)Application.Current.Resources["LoginGreenColor"]);
            foreach (var id in new[] { FunctionButtonIdEnum.Merlegtar, FunctionButtonIdEnum.Iratjegyzek, FunctionButtonIdEnum.Cegellenorzo, FunctionButtonIdEnum.Kapcsolattartasi_adatlap, FunctionButtonIdEnum.Kapcsolati_halo, FunctionButtonIdEnum.Idovonal })
            {
                ShowTab(page, id);
                Shown<AvailableInAppProductsForCompanyPage>();
                // After returning from the offer page, the light report is still the content.
                Back();
                Assert.IsType<Riport_light>(Content(page).Children[0]);
            }

            // Read before the drawer steps so the count can be compared afterwards.
            var saved = Server.CheckPassword("teszt.elek", "Teszt1234").Favourites.Count;
            foreach (var row in new[] { "SaveCompanyMenuText", "ShareMenuText", "WebMenuText", "PhoneMenuText", "EmailMenuText" })
            {
                // Without rights these rows just close the drawer.
                DrawerRow(page, RowOf(page, row));
                Assert.False(Named<Syncfusion.SfNavigationDrawer.XForms.SfNavigationDrawer>(page, "navigationDrawer").IsOpen);
            }
            DrawerRow(page, (View)LabelWith(page, AppResources.CompanyHeadquarters).Parent);
            // The seat row still answers, with an alert that the headquarters cannot be opened.
            Assert.Equal(" | " + AppResources.CannotOpenHeadquarter, Alert());
            Host.Pump();
            // No request reached the device, so the leftover contacts of the other company were
            // not used.
            Assert.Empty(DeviceRequests.Log);
            Assert.Equal(saved, Server.CheckPassword("teszt.elek", "Teszt1234").Favourites.Count);
        }
    }
}
