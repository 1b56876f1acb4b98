/*
 * Drives the company page through the headless app as a user would. Helpers start the app on the
 * test's fresh data folder and go through the tutorial and newsletter starts to the search page,
 * either in light use or through a remembered sign-in. A company is then opened through the search
 * or by pushing CompanyPage directly with the search page's own container. Elements are found by
 * walking logical children, by label text, or by the name of the method subscribed to their
 * Clicked or Tapped event, read through reflection. Waits pump the main thread, so asynchronous
 * loads finish before the assertions run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HeadlessPlatform;
using Melleno.Logic.Helpers;
using Melleno.Models.SharedPreferences;
using Melleno.Models.ViewModels;
using Melleno.Pages;
using Melleno.Pages.Company;
using Melleno.Resx;
using Melleno.Views;
using Melleno.Views.Company;
using Xamarin.Forms;
using Xunit;

namespace Melleno.Tests
{
    public class CompanyPageTests : AppHarness
    {
        /// <summary>
        /// Company ids the test server knows. Open looks up the header data for each one through
        /// Server.Firm.
        /// </summary>
        const string Kovacs = "0109123456";
        const string RegiMalom = "1309087654";
        const string Malomkert = "1310112233";
        const string MalomkertPekaru = "1309201122";

        /// <summary>
        /// Right names for AddSubscriber. CegRiport is absent and is appended only where the Report
        /// tab and the full report are wanted.
        /// </summary>
        static readonly string[] AllRights = { "CegKivonat", "CegTortenet", "CegElemzes", "KapcsHalo", "IdoVonal", "MerlegTar", "Cegellenorzo", "Iratjegyzek", "KapcsolatAdatlap" };

        /// <summary>
        /// Lazy, depth-first, pre-order walk over logical children. A query built on it is
        /// evaluated anew each time it is enumerated, which is what lets WaitFor see elements that
        /// load later.
        /// </summary>
        static IEnumerable<Element> All(Element root)
        {
            yield return root;
            foreach (var child in ((IElementController)root).LogicalChildren)
            {
                foreach (var element in All(child))
                {
                    yield return element;
                }
            }
        }

        /// <summary>The button (or tappable view) holding a label with the given text.</summary>
        static VisualElement ButtonWith(Element root, string text)
        {
            // First throws if no label has exactly this text; the first match in pre-order wins.
            var label = All(root).OfType<Label>().First(l => l.Text == text);
            Element element = label;
            // Climbs from the label to the nearest ancestor that is a button or a view with a tap
            // recognizer. The label must sit inside such an element.
            while (!(element is IButtonController) && !(element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any()))
            {
                element = element.Parent;
            }
            return (VisualElement)element;
        }

        /// <summary>
        /// Buttons are clicked through their controller, and any other view is tapped through its
        /// first tap recognizer.
        /// </summary>
        static void Press(VisualElement element)
        {
            if (element is IButtonController)
            {
                Click(element);
            }
            else
            {
                Tap((View)element);
            }
        }

        /// <summary>From a new install to the search page: tutorial, newsletter, then the sign-in page
        /// (light use) or the remembered user's automatic sign-in.</summary>
        static MainSearchPage ToSearchPage(string user = null, string password = null)
        {
            // Each Start behaves like a new process on the same data folder. The first start shows
            // the tutorial and the second shows the newsletter, whose id 1 must be recorded as
            // read before the next start goes past it.
            Start();
            Shown<TutorialPage>();
            Start();
            Shown<MarketingMessagePage>();
            WaitFor(() => MessageHistory.ReadMessages.Contains(1));
            if (user != null)
            {
                // With a user, the third start signs in from the remembered credentials instead of
                // showing the login page.
                return SignedIn(user, password);
            }
            Start();
            var login = Shown<LoginPage>();
            // The light-use button continues to the search page without signing in.
            Press(ButtonWith(login, AppResources.MellenoLightCapital));
            return Shown<MainSearchPage>();
        }

        /// <summary>A later start with the user's remembered sign-in.</summary>
        static MainSearchPage SignedIn(string user, string password)
        {
            // These are read by the next start, which signs in on its own and lands on the search
            // page.
            SharedPreferences.RememberMe = true;
            SharedPreferences.LastUsedUserName = user;
            SharedPreferences.LastUsedPassword = password;
            Start();
            return Shown<MainSearchPage>();
        }

        /// <summary>The quick search with one hit; the company list's message comes first and is closed.</summary>
        static CompanyPage SearchOne(MainSearchPage search, string text)
        {
            // A search with a single hit goes to a marketing message first. Its NextButton is
            // enabled only after a while, so the test waits before clicking, and the company page
            // follows.
            Named<Entry>(search, "SearchEntry").Text = text;
            Press(ButtonWith(search, AppResources.SearchCapital));
            var message = Shown<MarketingMessagePage>();
            var next = Named<VisualElement>(message, "NextButton");
            WaitFor(() => next.IsEnabled);
            Click(next);
            return Shown<CompanyPage>();
        }

        /// <summary>The company page as the app's own callers push it, over the search page.</summary>
        static CompanyPage Open(string cid)
        {
            // Passes the same header data (short name, seat, status, id) that the app's own
            // callers pass.
            var firm = Server.Firm(cid);
            return Open(firm.ShortName, firm.Seat, firm.Status, firm.Cid);
        }

        static CompanyPage Open(string name, string address, int status, string cid)
        {
            var search = (MainSearchPage)Host.CurrentPage;
            // The container is a private field of the search page. Reusing it means the pushed
            // page shares the client and its signed-in token.
            var dc = (DependencyContainer)typeof(MainSearchPage).GetField("_dependencyContainer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(search);
            // The push is not awaited; Shown pumps until the company page is on top.
            search.Navigation.PushAsync(new CompanyPage(dc, name, address, status, cid));
            return Shown<CompanyPage>();
        }

        static List<FunctionMenuButtonViewModel> Tabs(CompanyPage page)
        {
            var layout = Named<StackLayout>(page, "FunctionMenuButtonsLayout");
            // All ten tab buttons are built asynchronously, so the test waits for the full count
            // before reading their view models from BindingContext.
            WaitFor(() => layout.Children.Count == 10);
            return layout.Children.Select(c => (FunctionMenuButtonViewModel)c.BindingContext).ToList();
        }

        static void OpenTab(CompanyPage page, FunctionButtonIdEnum id)
        {
            var layout = Named<StackLayout>(page, "FunctionMenuButtonsLayout");
            WaitFor(() => layout.Children.Count == 10);
            // Taps the button whose view model carries the requested id. First throws if none
            // matches.
            Tap(layout.Children.First(c => ((FunctionMenuButtonViewModel)c.BindingContext).Id == id));
        }

        static T Content<T>(CompanyPage page) where T : View
        {
            var content = Named<StackLayout>(page, "ContentLayout");
            // Content views are added after loading, so the test waits until one of the requested
            // type is present.
            WaitFor(() => content.Children.OfType<T>().Any());
            return content.Children.OfType<T>().First();
        }

        static MainSearchPage AsSubscriber(params string[] rights)
        {
            // A random six-character suffix makes each subscriber new, because the server's
            // accounts outlive each test.
            var user = "elofizeto" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Server.AddSubscriber(user, "Elofizeto1", rights);
            // A ShowTutorial still true (the default when unset) means this data folder has not
            // passed the tutorial, so the full first-start path runs. Otherwise a new start with
            // the remembered sign-in is enough.
            var search = Xamarin.Essentials.Preferences.Get("ShowTutorial", true) ? ToSearchPage(user, "Elofizeto1") : SignedIn(user, "Elofizeto1");
            // IsPremium confirms that the rights given on the server reached the signed-in user.
            Assert.True(App.CurrentUser.IsPremium);
            return search;
        }

        /// <summary>The view whose tap recognizer (or button) runs the named handler of the page's code.</summary>
        static View WithHandler(Element root, string handler)
        {
            // Returns the first view in pre-order that has the handler: buttons are checked on
            // their Clicked event, and every view is checked on the Tapped event of its tap
            // recognizers.
            foreach (var view in All(root).OfType<View>())
            {
                if (view is IButtonController && Runs(view, "Clicked", handler) || view.GestureRecognizers.OfType<TapGestureRecognizer>().Any(t => Runs(t, "Tapped", handler)))
                {
                    return view;
                }
            }
            // Assert.Fail throws, so the return below is never reached.
            Assert.Fail(handler + " not found");
            return null;
        }

        static bool Runs(object target, string eventName, string handler)
        {
            // An event declared as a field keeps its delegates in a private field of the same
            // name, which may sit on a base class. The loop climbs the type chain until that field
            // turns up.
            var type = target.GetType();
            System.Reflection.FieldInfo field = null;
            while (type != null && field == null)
            {
                field = type.GetField(eventName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                type = type.BaseType;
            }
            var handlers = field?.GetValue(target) as Delegate;
            // Matches on method name only, so a handler of that name on any target counts. An
            // event with no subscribers gives null and false.
            return handlers != null && handlers.GetInvocationList().Any(d => d.Method.Name == handler);
        }

        /// <summary>Taps a span of a label, as the platform does: the span's recognizer gets the label.</summary>
        static void TapSpan(Label label, int span)
        {
            // The span's recognizer is fired with the label as sender, as the platform fires it,
            // because the handler may rely on the sender.
            label.FormattedText.Spans[span].GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(label);
            Host.Pump();
        }

        static string CidOf(CompanyPage page)
        {
            // The header's binding context holds the company actually shown, so after a link this
            // gives the id of the newly pushed page.
            return ((CompanyListModel)Named<StackLayout>(page, "HeaderCompanyInfo").BindingContext).CompanyObject.CID;
        }

        static bool HasGraph(WebView view)
        {
            // A graph counts as drawn only when the web view holds an HTML source with content.
            return view.Source is HtmlWebViewSource html && !string.IsNullOrEmpty(html.Html);
        }

        [Fact]
        public void OpenCompanyFromSearchShowsLightReportLockedTabsAndHistory()
        {
            var search = ToSearchPage();
            var page = SearchOne(search, "Kovács és Társa");

            var tabs = Tabs(page);
            // In light use the first tab is the light report, and it is active, while every other
            // tab is disabled.
            Assert.Equal(FunctionButtonIdEnum.Melleno_light, tabs[0].Id);
            Assert.Equal(FunctionMenuButtonStatusEnum.active, tabs[0].Status);
            Assert.All(tabs.Skip(1), t => Assert.Equal(FunctionMenuButtonStatusEnum.disabled, t.Status));

            var light = Content<Riport_light>(page);
            WaitFor(() => Named<Label>(light, "CegNeve").Text == Server.Firm(Kovacs).Name);
            // The ten-digit id is shown split by hyphens: 0109123456 becomes 01-09-123456.
            Assert.Equal("01-09-123456", Named<Label>(light, "Cegjegyzekszam").Text);
            // Opening a company records it in the history list, which fills asynchronously.
            WaitFor(() => CompanyHistoryViewModel.List.Any(c => c.Id == Kovacs));

            // The in-app products check: products are offered, so a locked tab leads to them.
            var products = Named<VisualElement>(page, "ShowAvailableInAppProductsButton");
            // The button turns the green resource colour once the products check has found
            // products. Only then does a locked tab lead to the product page.
            WaitFor(() => products.BackgroundColor == (Color)Application.Current.Resources["LoginGreenColor"]);
            OpenTab(page, FunctionButtonIdEnum.Cegkivonat);
            Shown<AvailableInAppProductsForCompanyPage>();
        }
    
        [Fact]
        public void ReportShowsSectionsGraphsAndLinks()
        {
            AsSubscriber(AllRights.Append("CegRiport").ToArray());
            var page = Open(Malomkert);
            var tabs = Tabs(page);
            // With the report right the first tab is Report, and all the other tabs are normal,
            // since the account has every right.
            Assert.Equal(FunctionButtonIdEnum.Report, tabs[0].Id);
            Assert.All(tabs.Skip(1), t => Assert.Equal(FunctionMenuButtonStatusEnum.normal, t.Status));

            var report = Content<Riport>(page);
            WaitFor(() => Named<Label>(report, "CegNeve").Text == Server.Firm(Malomkert).Name);
            WaitFor(() => HasGraph(Named<WebView>(report, "ArbevetelEsAdozasElottiJovedelemWebView")));
            // With the report right, no section is replaced by a premium tile.
            Assert.DoesNotContain(All(report), e => e is RiportPremium);

            // Detail opener: the risk rating's details open below.
            Press(WithHandler(report, "KockazatiBesorolasDetails"));
            // The handler opens the risk rating's detail expander.
            Assert.True(Named<Xamarin.CommunityToolkit.UI.Views.Expander>(report, "accordionItemKockazatiBesorolasReszletek").IsExpanded);

            // Owners: Szabó Katalin and Horváth Gábor; the person link opens her page.
            var owners = Named<StackLayout>(report, "OwnersList");
            WaitFor(() => owners.Children.Count == 2);
            var owner = All(owners.Children[0]).OfType<Label>().First(l => l.FormattedText != null);
            // The first span holds the owner's name; span 1 is the network link tapped later.
            Assert.Equal("Szabó Katalin", owner.FormattedText.Spans[0].Text);

            // Predecessor and successor open their company pages.
            Tap(Named<View>(report, "LegalPredecessorLink"));
            // A link pushes a new company page on top of this one, so the test waits for a page
            // that is not the original.
            WaitFor(() => Host.CurrentPage is CompanyPage p && p != page);
            Assert.Equal(RegiMalom, CidOf((CompanyPage)Host.CurrentPage));
            // The pop is not awaited; WaitFor pumps until the original page is on top again.
            Host.CurrentPage.Navigation.PopAsync();
            WaitFor(() => Host.CurrentPage == page);
            Tap(Named<View>(report, "LegalSuccessorLink"));
            WaitFor(() => Host.CurrentPage is CompanyPage p && p != page);
            Assert.Equal(MalomkertPekaru, CidOf((CompanyPage)Host.CurrentPage));
            Host.CurrentPage.Navigation.PopAsync();
            WaitFor(() => Host.CurrentPage == page);

            // Owner link to the network: the person's page replaces the company page. The link
            // acts on the company page built last, so the company is opened anew.
            Host.CurrentPage.Navigation.PopAsync();
            Shown<MainSearchPage>();
            page = Open(Malomkert);
            report = Content<Riport>(page);
            owners = Named<StackLayout>(report, "OwnersList");
            WaitFor(() => owners.Children.Count == 2);
            owner = All(owners.Children[0]).OfType<Label>().First(l => l.FormattedText != null);
            // Span 1 is the network link; tapping it brings up the person's page.
            TapSpan(owner, 1);
            var person = Shown<Melleno.Pages.Person.PersonPage>();
            Assert.Contains("Szabó Katalin", Describe());
        }

        [Fact]
        public void AnalysisShowsSectionsGraphsLoadMoreAndLinks()
        {
            // AllRights has no CegRiport, so the report is not among the tabs and the analysis tab
            // is opened instead.
            AsSubscriber(AllRights);
            var page = Open(Malomkert);
            OpenTab(page, FunctionButtonIdEnum.Cegelemzes);
            var analysis = Content<Cegelemzes>(page);
            WaitFor(() => Named<Label>(analysis, "CegNeve").Text == Server.Firm(Malomkert).Name);
            WaitFor(() => HasGraph(Named<WebView>(analysis, "ArbevetelEsAdozasElottiJovedelemWebView")));
            Assert.DoesNotContain(All(analysis), e => e is RiportPremium);

            // Twelve tax filings: ten at first, the rest on "load more".
            var filings = Named<StackLayout>(analysis, "AdozasInfoList");
            var loadMore = Named<VisualElement>(analysis, "LoadMoreAdozasInfoListButton");
            // Of twelve filings ten are shown at first, and the button is visible only while more
            // remain.
            WaitFor(() => filings.Children.Count == 10 && loadMore.IsVisible);
            Click(loadMore);
            // Click pumps the main thread, so all twelve rows and the hidden button can be checked
            // at once.
            Assert.Equal(12, filings.Children.Count);
            Assert.False(loadMore.IsVisible);

            Press(WithHandler(analysis, "KockazatiBesorolasDetails"));
            Assert.True(Named<Xamarin.CommunityToolkit.UI.Views.Expander>(analysis, "accordionItemKockazatiBesorolasReszletek").IsExpanded);

            Tap(Named<View>(analysis, "LegalPredecessorLink"));
            WaitFor(() => Host.CurrentPage is CompanyPage p && p != page);
            Assert.Equal(RegiMalom, CidOf((CompanyPage)Host.CurrentPage));
        }

        [Fact]
        public void ReportAndAnalysisHeadingsAreInTheChosenLanguage()
        {
            // German was chosen on the language page on an earlier run.
            SharedPreferences.ProgramLanguage = 3;
            try
            {
                AsSubscriber(AllRights.Append("CegRiport").ToArray());
                var page = Open(Malomkert);
                var report = Content<Riport>(page);
                Assert.Contains(All(report).OfType<Label>(), l => l.Text == "Basisdaten");
                Assert.Contains(All(report).OfType<Label>(), l => l.Text == "Rechtsvorgänger");
                OpenTab(page, FunctionButtonIdEnum.Cegelemzes);
                var analysis = Content<Cegelemzes>(page);
                Assert.Contains(All(analysis).OfType<Label>(), l => l.Text == "Eigentümer und Führungskräfte");
            }
            finally
            {
                // The culture is static and outlives the test, so it is reset here even when an
                // assertion fails. The preference itself goes with the test's data folder.
                AppResources.Culture = null;
            }
        }

        /// <summary>Opens the section with the given heading, as a tap on its header does.</summary>
        static Xamarin.CommunityToolkit.UI.Views.Expander Expand(StackLayout sections, string heading)
        {
            // The section is the expander with a header label equal to the heading. It is opened
            // only when closed, because a tap toggles it.
            var expander = sections.Children.OfType<Xamarin.CommunityToolkit.UI.Views.Expander>().First(e => All(e.Header).OfType<Label>().Any(l => l.Text == heading));
            if (!expander.IsExpanded)
            {
                // The first tappable view in pre-order is taken to be the header's.
                Tap(All(expander).OfType<View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()));
            }
            Assert.True(expander.IsExpanded);
            return expander;
        }

        /// <summary>
        /// The extract or history tab: sections as expanders, then the settings page (publication
        /// dates off) and its section page (the seat section off); applying re-renders the sections
        /// from the answer already fetched.
        /// </summary>
        static void SectionsAndSettings<TView, TSettings, TSections>(FunctionButtonIdEnum tab)
            where TView : View where TSettings : Page where TSections : Page
        {
            AsSubscriber(AllRights);
            var page = Open(Kovacs);
            OpenTab(page, tab);
            var view = Content<TView>(page);
            var sections = Named<StackLayout>(view, "MainContent");
            Func<int> expanders = () => sections.Children.OfType<Xamarin.CommunityToolkit.UI.Views.Expander>().Count(e => e.IsVisible);
            // All eight sections are visible at first, and the seat section is among them.
            WaitFor(() => expanders() == 8);
            Assert.Contains(sections.Children.OfType<Xamarin.CommunityToolkit.UI.Views.Expander>(), e => All(e.Header).OfType<Label>().Any(l => l.Text == "5. A cég székhelye"));
            // Expand opens the first section as a side effect, so each check sees its body
            // rendered.
            Func<bool> publicationShown = () => All(Expand(sections, "1. Általános adatok")).OfType<Label>().Any(l => l.Text != null && l.Text.Contains("2009.05.07"));
            Assert.True(publicationShown());
            // The fetched answer is read through reflection so that identity can later show that
            // applying the settings reused it instead of fetching again.
            var fetched = typeof(TView).GetField("RovatList").GetValue(view);

            Tap(Named<View>(page, "SubmenuSettings"));
            var settings = Shown<TSettings>();
            // Clicking toggles the publication-date option off, since it starts on.
            Click(Named<VisualElement>(settings, "DateOfPublicationBulletinCheckBox"));
            Press(WithHandler(settings, "SelectRovatsClicked"));
            var rovats = Shown<TSections>();
            // Unticks the seat section on the section page; ReadyClicked returns to the settings
            // page.
            Click(All(rovats).OfType<Syncfusion.XForms.Buttons.SfCheckBox>().First(c => c.Text == "A cég székhelye"));
            Press(WithHandler(rovats, "ReadyClicked"));
            Shown<TSettings>();
            Press(WithHandler(settings, "ApplyClicked"));
            WaitFor(() => Host.CurrentPage == page);

            // Applying re-renders with one section fewer and without publication dates.
            WaitFor(() => expanders() == 7);
            Assert.DoesNotContain(All(sections).OfType<Label>(), l => l.Text == "5. A cég székhelye");
            Assert.False(publicationShown());
            Assert.Same(fetched, typeof(TView).GetField("RovatList").GetValue(view));
        }

        [Fact]
        public void ExtractShowsSectionsAndItsSettingsRerender()
        {
            // A new process starts with the settings' defaults (all sections, all details).
            Cegkivonat_settings.viewModel = new CegtortenetCegkivonatBaseViewModel();
            SectionsAndSettings<Cegkivonat, Cegkivonat_settings, Cegkivonat_RovatSettings>(FunctionButtonIdEnum.Cegkivonat);
        }

        [Fact]
        public void HistoryShowsSectionsAndItsSettingsRerender()
        {
            Cegtortenet_settings.viewModel = new CegtortenetCegkivonatBaseViewModel();
            SectionsAndSettings<Cegtortenet, Cegtortenet_settings, Cegtortenet_RovatSettings>(FunctionButtonIdEnum.Cegtortenet);
        }

        [Fact]
        public void SectionsWithoutTheRightAreLocked()
        {
            // A signed-in account with no right: the report tab, the light report, every other tab
            // locked and leading to the in-app products.
            ToSearchPage("teszt.elek", "Teszt1234");
            // An account without rights still gets the Report tab first, but the light report is
            // shown and every other tab is disabled.
            var page = Open(Kovacs);
            var tabs = Tabs(page);
            Assert.Equal(FunctionButtonIdEnum.Report, tabs[0].Id);
            Assert.All(tabs.Skip(1), t => Assert.Equal(FunctionMenuButtonStatusEnum.disabled, t.Status));
            var light = Content<Riport_light>(page);
            WaitFor(() => Named<Label>(light, "CegNeve").Text == Server.Firm(Kovacs).Name);
            var products = Named<VisualElement>(page, "ShowAvailableInAppProductsButton");
            WaitFor(() => products.BackgroundColor == (Color)Application.Current.Resources["LoginGreenColor"]);
            OpenTab(page, FunctionButtonIdEnum.Cegelemzes);
            Shown<AvailableInAppProductsForCompanyPage>();

            // A subscriber without the report right: the sections the answer's nincsjog names are
            // premium tiles, which lead to the premium offer.
            AsSubscriber("CegKivonat");
            page = Open(Malomkert);
            var report = Content<Riport>(page);
            WaitFor(() => Named<Label>(report, "CegNeve").Text == Server.Firm(Malomkert).Name);
            var revenue = Named<StackLayout>(report, "ArbevetelEsAdozasElottiJovedelemContent");
            // Lazy, so each WaitFor check re-walks the section for tiles that appear after
            // loading.
            var tiles = All(revenue).OfType<RiportPremium>();
            WaitFor(() => tiles.Any());
            // The expander whose content is the revenue layout is opened through its first
            // tappable view.
            var section = All(report).OfType<Xamarin.CommunityToolkit.UI.Views.Expander>().First(e => e.Content == revenue);
            Tap(All(section).OfType<View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()));
            // A withheld section shows a tile instead of the graph, so no HTML is loaded.
            Assert.False(HasGraph(Named<WebView>(report, "ArbevetelEsAdozasElottiJovedelemWebView")));
            Press(WithHandler(tiles.First(), "OpenPremiumPage"));
            Shown<PremiumPromotionPage>();
        }

        [Fact]
        public void RefusalsAreShownAndAnUnknownCompanyOffersNothing()
        {
            // A company the register no longer holds: the light report shows the server's refusal,
            // and with no products offered a locked tab does nothing.
            ToSearchPage();
            // An id the server does not hold; the header data passed in is shown even though the
            // load is refused.
            var page = Open("Megszűnt Kft.", "Budapest", 2, "0109999999");
            Assert.Contains("No such company.", AlertShown());
            // Answering false dismisses the alert so that pumping can go on.
            Host.AnswerAlert(false);
            // A static answer with valid false means no products are offered.
            WaitFor(() => CompanyPage.AvailableInAppProducts?.Response?.valid == false);
            OpenTab(page, FunctionButtonIdEnum.Cegkivonat);
            // With no products, a locked tab leaves the company page on top.
            Assert.Same(page, Host.CurrentPage);

            // The extract right withdrawn after sign-in: the server's refusal is shown instead of
            // the sections.
            var user = "visszavont" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // AddSubscriber returns the live account, so its rights can be changed after sign-in.
            var account = Server.AddSubscriber(user, "Visszavont1", AllRights);
            SignedIn(user, "Visszavont1");
            page = Open(Kovacs);
            // The right is removed after the page is built, so the tab is still enabled but the
            // server now refuses the extract.
            account.Rights.Remove("CegKivonat");
            OpenTab(page, FunctionButtonIdEnum.Cegkivonat);
            Assert.Contains("Your subscription does not include this service.", AlertShown());
            // On a refusal, no sections are rendered.
            Assert.Empty(Named<StackLayout>(Content<Cegkivonat>(page), "MainContent").Children);
        }
    }
}
