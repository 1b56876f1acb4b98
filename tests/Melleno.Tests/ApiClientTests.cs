/*
 * Exercises the app's API client end to end against the in-process test server that AppHarness
 * starts. Each test signs in, calls client methods and checks status codes, success flags and
 * payload fields. Answer turns the client's async calls into plain values by pumping the main
 * thread until the task completes, because the client's continuations run there. The server's
 * Store lives for the whole test run, so subscribers, favourites, registrations and mails persist
 * between tests, and tests that add accounts use names of their own.
 */
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Melleno.Logic.Api.Interfaces;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Xamarin.Forms;
using Xunit;

namespace Melleno.Tests
{
    /// <summary>
    /// The app's client and HTTP layer, as DependencyContainer builds them, against the server
    /// stand-in.
    /// </summary>
    public class ApiClientTests : AppHarness
    {
        /// <summary>
        /// Built through DependencyContainer as the app builds it, so calls go through the same
        /// HTTP layer and sign-in token handling that the pages use.
        /// </summary>
        private readonly IGalralorApiClient _client;

        public ApiClientTests()
        {
            // This runs after AppHarness's constructor, so the API address variables and the fresh
            // data folder are already in place when the container is built. The NavigationPage
            // over an empty ContentPage exists only to supply the INavigation the container asks
            // for.
            _client = new DependencyContainer(new NavigationPage(new ContentPage()).Navigation).Client;
        }

        /// <summary>Pumps the main thread, where the client's awaits go on, until the call has its answer.</summary>
        private static T Answer<T>(Task<T> call)
        {
            // WaitFor fails the test if the task has not completed within its default 20 seconds.
            WaitFor(() => call.IsCompleted);
            // Result is read only after IsCompleted is true, so it returns without blocking; a
            // faulted task throws here wrapped in an AggregateException.
            return call.Result;
        }

        [Fact]
        public void SignInRightAndWrong()
        {
            // Rights are handed to the server as names and are expected back parsed into the
            // Rights enum, in the order given.
            Server.AddSubscriber("elofizeto.belepes", "Belepes1", new[] { "CegRiport", "KapcsHalo" });
            var right = Answer(_client.LoginAndRights("elofizeto.belepes", "Belepes1"));
            Assert.True(right.WasSuccessful);
            Assert.False(string.IsNullOrEmpty(right.Response.token));
            Assert.Equal(new[] { Rights.CegRiport, Rights.KapcsHalo }, right.Response.rights);

            // A refused sign-in is a 401 carrying the reason; the token got before stays in use.
            var wrong = Answer(_client.LoginAndRights("elofizeto.belepes", "Rossz"));
            // A refused sign-in is not an exception: the result still carries the status code and
            // a parsed body.
            Assert.Equal(HttpStatusCode.Unauthorized, wrong.HttpStatusCode);
            Assert.False(wrong.WasSuccessful);
            Assert.False(wrong.Response.valid);
            Assert.Equal("Hibás felhasználónév vagy jelszó.", wrong.Response.text);
            // UserProfile still answers for the first account, which shows the refused sign-in
            // neither replaced nor cleared the stored token.
            Assert.Equal("elofizeto.belepes", Answer(_client.UserProfile()).Response.userid);

            // An account without a subscription signs in with no rights.
            Assert.Empty(Answer(_client.LoginAndRights("teszt.elek", "Teszt1234")).Response.rights);

            // Accented letters of a password reach the server as they were typed.
            Server.AddSubscriber("ekezetes.belepes", "Jelszó1", new[] { "CegRiport" });
            // The request encoding must carry non-ASCII characters intact, or the server would
            // reject this password.
            Assert.True(Answer(_client.LoginAndRights("ekezetes.belepes", "Jelszó1")).WasSuccessful);
        }

        [Fact]
        public void SearchPagesThroughExactHitsAndKeepsSimilarOnesApart()
        {
            // Quick search needs only a signed-in account, not a subscription.
            Answer(_client.LoginAndRights("teszt.elek", "Teszt1234"));
            // Pages of two: startindex 0 asks for hits 0 and 1, and startindex 2 for the
            // remainder. total_found counts all three matches on both pages.
            var first = Answer(_client.QuickSearch(new QuickSearchRequest { cegnev = "malom", megszuntcegekis = true, startindex = 0, maxcount = 2 })).Response.exact;
            var second = Answer(_client.QuickSearch(new QuickSearchRequest { cegnev = "malom", megszuntcegekis = true, startindex = 2, maxcount = 2 })).Response.exact;
            Assert.Equal(3, first.total_found);
            Assert.Equal(3, second.total_found);
            Assert.Equal(2, first.list.Count);
            // With three hits and two on the first page, the second page must add exactly one
            // company not seen before. A repeat of the first page would leave the difference
            // empty.
            Assert.Single(second.list.Select(c => c.CID).Except(first.list.Select(c => c.CID)));

            // Every word found: exact; some: similar.
            var light = Answer(_client.Light(new LightRequest { name = "malomkert sütőipari", also_ceased_companies = true, maxcount = 10 })).Response;
            // The similar list below is compared in order, so the server's ranking of partial
            // matches is checked as well.
            Assert.Equal(new[] { "1310112233" }, light.exact.list.Select(c => c.CID));
            Assert.Equal(new[] { "1309201122", "1309087654" }, light.similar.list.Select(c => c.CID));

            // The look-up by id that the contact-network links make.
            var byId = Answer(_client.QuickSearch(new QuickSearchRequest { cegnev = "1309087654", maxcount = 1, megszuntcegekis = true })).Response.exact;
            // A ten-digit company id given as the name finds that company as the single exact hit.
            Assert.Equal("1309087654", byId.list.Single().CID);
        }

        [Fact]
        public void ReportIsCutWithoutRightsAndWholeForASubscriber()
        {
            // Signing in again as the account without rights replaces whatever token an earlier
            // test left.
            Answer(_client.LoginAndRights("teszt.elek", "Teszt1234"));
            var cut = Answer(_client.GetReport("0109123456")).Response;
            // Withheld sections are named in nincsjog, and their fields come back null, while
            // basic data such as the full name is still filled.
            Assert.Contains("kockazati_besorolas", cut.nincsjog);
            Assert.Null(cut.kockazat);
            Assert.Null(cut.penzugy.tablazat);
            Assert.Equal("Kovács és Társa Építőipari Korlátolt Felelősségű Társaság", cut.alapadatok.nev);

            Server.AddSubscriber("elofizeto.riport", "Riport12", new[] { "CegRiport" });
            // The same client picks up the new token from this sign-in, so the next report call is
            // made as the subscriber.
            Answer(_client.LoginAndRights("elofizeto.riport", "Riport12"));
            var whole = Answer(_client.GetReport("0109123456")).Response;
            Assert.Empty(whole.nincsjog);
            Assert.Equal("A", whole.kockazat.besorolas_new);
            Assert.NotEmpty(whole.penzugy.tablazat.cells);
            Assert.Equal(Coloring.zold, whole.alapadatok.cegallapot.szinezes);
            Assert.Equal(TaxNumberState.ervenyes, whole.alapadatok.adoszam_allapot);
        }

        [Fact]
        public void FavouritesAddListCheckAndDelete()
        {
            // A new account gives an empty favourites list, because the server keeps favourites
            // for the whole run.
            Server.AddSubscriber("elofizeto.kedvenc", "Kedvenc1", new[] { "CegRiport" });
            Answer(_client.LoginAndRights("elofizeto.kedvenc", "Kedvenc1"));
            var added = Answer(_client.AddToFavorites("1310112233"));
            Assert.Equal(HttpStatusCode.OK, added.HttpStatusCode);
            Assert.True(added.Response.valid);
            Assert.Equal(new[] { "1310112233" }, Answer(_client.GetFavorites()).Response.list.Select(c => c.CID));
            Assert.True(Answer(_client.IsFavorite("1310112233")).Response.isfavourite);

            var again = Answer(_client.AddToFavorites("1310112233"));
            // A duplicate add is answered with 400 and a reason, which the client parses instead
            // of throwing.
            Assert.Equal(HttpStatusCode.BadRequest, again.HttpStatusCode);
            Assert.False(again.Response.valid);
            Assert.Equal("A cég már szerepel a listában.", again.Response.text);

            // Deletion is confirmed both through IsFavorite and through the emptied list.
            Assert.Equal(HttpStatusCode.OK, Answer(_client.DeleteFromFavorites("1310112233")).HttpStatusCode);
            Assert.False(Answer(_client.IsFavorite("1310112233")).Response.isfavourite);
            Assert.Empty(Answer(_client.GetFavorites()).Response.list);
        }

        [Fact]
        public void LightRegistrationIsConfirmedWithTheMailedOneTimePassword()
        {
            const string email = "uj.vasarlo@pelda.example";
            var login = new PurchaseLoginRequest { email = email, password = "Vasarlo7", type = 0 };
            // Registration succeeds, but sign-in is refused until the address is confirmed, and a
            // wrong one-time code is rejected.
            Assert.True(Answer(_client.PurchaseNewRegistration(new PurchaseNewRegistrationRequest { email = email, password = "Vasarlo7", type = 0 })).Response.success);
            Assert.Equal("A regisztráció még nincs megerősítve.", Answer(_client.PurchaseLogin(login)).Response.error);
            Assert.False(Answer(_client.PurchaseRegisterOtpPassword(new PurchaseRegisterOtpPasswordRequest { email = email, otp = "000000" })).Response.success);

            // The code is taken from the newest mail addressed to this address, as the six digits
            // at its very end.
            var otp = Regex.Match(Server.Mails.Last(m => m.StartsWith("To: " + email)), @"\d{6}$").Value;
            Assert.True(Answer(_client.PurchaseRegisterOtpPassword(new PurchaseRegisterOtpPasswordRequest { email = email, otp = otp })).Response.success);
            Assert.True(Answer(_client.PurchaseLogin(login)).Response.success);

            // Reusing the same request object changes only the password for the next call.
            login.password = "Rossz";
            Assert.Equal("Hibás e-mail cím vagy jelszó.", Answer(_client.PurchaseLogin(login)).Response.error);
            // The address stays taken after confirmation, so a second registration is refused with
            // its own message.
            var twice = Answer(_client.PurchaseNewRegistration(new PurchaseNewRegistrationRequest { email = email, password = "Vasarlo7", type = 0 })).Response;
            Assert.Equal("Ez az e-mail cím már regisztrálva van.", twice.error);
        }

        [Fact]
        public void RefusalIsAValidAnswerCarryingTheReason()
        {
            // A section outside the subscription: answered 200 with valid:false and the text
            // ValidResponseChecker shows.
            Answer(_client.LoginAndRights("teszt.elek", "Teszt1234"));
            // Unlike a refused sign-in, this refusal is HTTP 200: WasSuccessful is true while
            // valid is false, so callers have to check valid as well, and the data sections are
            // absent.
            var refused = Answer(_client.GetAnalysis("0109123456"));
            Assert.True(refused.WasSuccessful);
            Assert.False(refused.Response.valid);
            Assert.Equal("Ehhez a szolgáltatáshoz nincs előfizetése.", refused.Response.text);
            Assert.Null(refused.Response.alapadatok);
        }
    }
}
