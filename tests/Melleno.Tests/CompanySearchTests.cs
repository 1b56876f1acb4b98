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
    public class CompanySearchTests : AppHarness, IDisposable
    {
        static readonly string[] AllRights =
        {
            "CegKivonat", "CegTortenet", "CegElemzes", "KapcsHalo", "IdoVonal", "IdoVonalPoz", "IdoVonalNeg", "IdoVonalTul",
            "IdoVonalPenz", "MerlegTar", "Cegellenorzo", "Iratjegyzek", "KapcsolatAdatlap"
        };

        readonly List<Firm> _addedFirms = new List<Firm>();

        public void Dispose()
        {
            foreach (var firm in _addedFirms)
            {
                Server.Data.Companies.Remove(firm);
            }
        }

        /// <summary>More companies of one name than a page holds, added to the server's data for this test.</summary>
        void AddFirms(string word, int count)
        {
            for (int i = 1; i <= count; i++)
            {
                var firm = new Firm
                {
                    Cid = "0109" + (900000 + i).ToString(), Name = word + " Kereskedelmi Korlátolt Felelősségű Társaság " + i.ToString("000"),
                    ShortName = word + " Kft. " + i.ToString("000"), Seat = "1011 Budapest, Fő utca " + i + ".", Status = 1, StatusText = "Működik"
                };
                _addedFirms.Add(firm);
                Server.Data.Companies.Add(firm);
            }
        }

        /// <summary>A user who signed in before with "remember me" starts the app on the search page.</summary>
        static MainSearchPage StartSignedIn(string user, string password)
        {
            Preferences.Set("ShowTutorial", false);
            StorageHelper.WriteTextAllAsync("ReadMessages.json", "[1]").Wait();
            SharedPreferences.RememberMe = true;
            SharedPreferences.LastUsedUserName = user;
            SharedPreferences.LastUsedPassword = password;
            Start();
            return Shown<MainSearchPage>();
        }

        static MainSearchPage StartAsSubscriber()
        {
            var user = "elofizeto" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Server.AddSubscriber(user, "Elofizetes1", AllRights);
            var page = StartSignedIn(user, "Elofizetes1");
            Assert.True(App.CurrentUser.IsPremium);
            return page;
        }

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
            return layout.Children.First(v => v.GestureRecognizers.Count > 0 && Descendants(v).Concat(new[] { v }).OfType<Label>()
                .Any(l => (l.Text ?? string.Concat(l.FormattedText?.Spans.Select(s => s.Text) ?? new string[0])) == text));
        }

        /// <summary>
        /// Waits for the page a search opens. The first search of a device may show the company-list
        /// message first, with the result under it: the user closes the message.
        /// </summary>
        static T AfterSearch<T>() where T : Page
        {
            WaitFor(() => Host.CurrentPage is T || Host.CurrentPage is MarketingMessagePage);
            if (Host.CurrentPage is MarketingMessagePage message)
            {
                var next = Named<SfButton>(message, "NextButton");
                WaitFor(() => next.IsEnabled);
                Click(next);
            }
            return Shown<T>();
        }

        static void QuickSearch(MainSearchPage page, string text)
        {
            Named<Entry>(page, "SearchEntry").Text = text;
            Click(Ancestor<SfButton>(Named<ActivityIndicator>(page, "SearchBusyIndicator")));
        }

        static SfListView ResultList(CompanySearchResultPage page)
        {
            return Descendants(page).OfType<SfListView>().First();
        }

        static void Back()
        {
            var navigation = Host.CurrentPage.Navigation;
            navigation.PopAsync();
            Host.Pump();
        }

        [Fact]
        public void QuickSearchWithoutRightsGoesThroughLightWithItsCapAndOpensAHit()
        {
            AddFirms("Próbaáru", 12);
            var search = StartSignedIn("teszt.elek", "Teszt1234");
            Assert.False(App.CurrentUser.IsPremium);

            QuickSearch(search, "Próbaáru");
            var results = AfterSearch<CompanySearchResultPage>();
            var list = ResultList(results);
            Assert.Equal(10, list.DataSource.DisplayItems.Count);
            Assert.Contains("12 " + AppResources.Result, Describe());
            Assert.Contains(AppResources.PremiumSubscriptionCapital, Describe());

            var hit = (CompanyListModel)list.DataSource.DisplayItems[2];
            list.SendItemTapped(hit);
            Shown<CompanyPage>();
            WaitFor(() => Describe().Contains("Próbaáru Kft. 003"));

            Back();
            Back();
            QuickSearch(search, "Kovács");
            Shown<CompanyPage>();
            WaitFor(() => Describe().Contains("Kovács és Társa Kft."));
        }
    }
}
