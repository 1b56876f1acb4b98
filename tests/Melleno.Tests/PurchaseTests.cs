/*
 * Tests the purchase side of the app: light sign-in and registration by e-mail, one-time password,
 * Google and Facebook, the forgotten password flow, a company's in-app products, and the user's
 * purchases with their files. Each test starts the app with OpenSearch, which continues without
 * login, then reaches pages through the helpers below. Static state on the server, the billing
 * implementation and the Google and Facebook managers is changed where a test needs it and reset
 * in finally blocks. Buttons and taps are found by the handler their event runs: ClickOn and TapOn
 * walk only visible elements and use Runs to read the event's delegate by reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using HeadlessPlatform;
using Plugin.FacebookClient;
using Plugin.GoogleClient;
using Plugin.GoogleClient.Shared;
using Plugin.InAppBilling;
using Syncfusion.ListView.XForms;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Pages;
using Melleno.Pages.Company;
using Melleno.Resx;
using Xamarin.Forms;
using Xunit;

namespace Melleno.Tests
{
    public class PurchaseTests : AppHarness
    {
        /// <summary>
        /// Tests sign in with this pair without adding it to the server first, so the server must
        /// already hold it.
        /// </summary>
        const string LightEmail = "vasarlo@pelda.example";
        const string LightPassword = "Vasarlas1";

        [Fact]
        public void EmailSignInOnTheLightPageReturnsSignedIn()
        {
            var light = OpenLightLogin();
            Named<Entry>(light, "EmailEntry").Text = LightEmail;
            Named<Entry>(light, "PasswordEntry").Text = LightPassword;
            ClickOn(light, "LoginUser");

            Shown<MainSearchPage>();
            Assert.True(App.CurrentUser.IsLightLoggedIn);
            // Type 0 is what an e-mail sign-in gives; the Google and Facebook test expects 1 after
            // Google and 2 after Facebook.
            Assert.Equal(0, App.CurrentUser.LightUserType);
        }

        [Fact]
        public void EmailRegistrationWithTheMailedOneTimePasswordSignsIn()
        {
            var email = NewEmail();
            var light = OpenLightLogin();
            // With no handler, TapOn taps any tap recognizer on the label showing the registration
            // text, which switches to the registration tab.
            TapOn(light, null, AppResources.RegistrationCapital);
            Named<Entry>(light, "RegistrationEmailEntry").Text = email;
            Named<Entry>(light, "RegistrationPasswordEntry").Text = "Uj12345";
            Named<Entry>(light, "RegistrationPasswordEntry2").Text = "Uj12345";
            ClickOn(light, "RegisterUser");

            // The one-time password step appears only after the server accepts the registration.
            WaitFor(() => Named<StackLayout>(light, "SetOtpPasswordLayout").IsVisible);
            // The code is taken from the mail the server recorded for this address.
            Named<Entry>(light, "OtpPasswordEntry").Text = OtpMailedTo(email);
            ClickOn(light, "SendClicked");
            // The alert title is empty, so the text starts with the separator.
            Assert.Equal(" | " + AppResources.RegistrationSuccessful, AlertShown());
            Host.AnswerAlert(false);

            Shown<MainSearchPage>();
            Assert.True(App.CurrentUser.IsLightLoggedIn);
            Assert.Equal(email, App.CurrentUser.Username);
        }

        [Fact]
        public void LightSignInAndRegistrationShowTheirMessages()
        {
            var light = OpenLightLogin();
            ClickOn(light, "LoginUser");
            // Empty fields are refused before any request is made.
            Assert.Equal(AppResources.LoginFailed + " | " + AppResources.WrongUsernameOrPassword, Answered());
            Named<Entry>(light, "EmailEntry").Text = "vasarlo";
            Named<Entry>(light, "PasswordEntry").Text = LightPassword;
            ClickOn(light, "LoginUser");
            Assert.Equal(AppResources.EmailFormatError + " | " + AppResources.PleaseCheckThatYouHaveEnteredTheCorrectEmailAddress, Answered());
            // The server's own refusal is shown.
            Named<Entry>(light, "EmailEntry").Text = LightEmail;
            Named<Entry>(light, "PasswordEntry").Text = "Rossz1";
            ClickOn(light, "LoginUser");
            // Only the title is fixed; the message after the separator comes from the server.
            Assert.StartsWith(AppResources.LoginFailed + " | ", Answered());

            TapOn(light, null, AppResources.RegistrationCapital);
            ClickOn(light, "RegisterUser");
            Assert.Equal(AppResources.RegistrationFailed + " | " + AppResources.PleaseFillInEmailAndPassword, Answered());
            Named<Entry>(light, "RegistrationEmailEntry").Text = "vevo.pelda.example";
            Named<Entry>(light, "RegistrationPasswordEntry").Text = "Uj12345";
            Named<Entry>(light, "RegistrationPasswordEntry2").Text = "Uj12345";
            ClickOn(light, "RegisterUser");
            Assert.Equal(AppResources.EmailFormatError + " | " + AppResources.PleaseCheckThatYouHaveEnteredTheCorrectEmailAddress, Answered());
            Named<Entry>(light, "RegistrationEmailEntry").Text = LightEmail;
            Named<Entry>(light, "RegistrationPasswordEntry2").Text = "Uj12346";
            ClickOn(light, "RegisterUser");
            Assert.Equal(AppResources.RegistrationFailed + " | " + AppResources.ThePasswordsAreNotTheSame, Answered());
            // An address already registered is refused by the server.
            Named<Entry>(light, "RegistrationPasswordEntry2").Text = "Uj12345";
            ClickOn(light, "RegisterUser");
            Assert.StartsWith(AppResources.RegistrationFailed + " | ", Answered());

            var email = NewEmail();
            Named<Entry>(light, "RegistrationEmailEntry").Text = email;
            ClickOn(light, "RegisterUser");
            WaitFor(() => Named<StackLayout>(light, "SetOtpPasswordLayout").IsVisible);
            ClickOn(light, "SendClicked");
            // Sending with an empty code is refused locally.
            Assert.Equal(" | " + AppResources.PleaseFillInAllTheFields, Answered());
            Named<Entry>(light, "OtpPasswordEntry").Text = "000000";
            ClickOn(light, "SendClicked");
            // A wrong code reaches the server and fails there.
            Assert.StartsWith(AppResources.ErrorMessage + " | ", Answered());

            // After all the refusals the login page is still current and nobody is signed in.
            Assert.Same(light, Host.CurrentPage);
            Assert.False(App.CurrentUser.IsLightLoggedIn);
        }

        [Fact]
        public void GoogleAndFacebookCancelledLeaveTheUserSignedOut()
        {
            var light = OpenLightLogin();
            ClickOn(light, "LoginWithGoogleClicked");
            // No Google device account is set, so the sign-in fails with a message.
            Assert.Equal(AppResources.GoogleAuthentication + " | " + AppResources.LoginFailed, Answered());
            // The Facebook prompt closed without an account: the page stays as it was.
            ClickOn(light, "LoginWithFacebookClicked");
            // The pump gives the app time to raise an alert, so an empty alert list is meaningful.
            Host.Pump();
            Assert.Empty(Host.Alerts);

            TapOn(light, null, AppResources.RegistrationCapital);
            ClickOn(light, "RegisterWithGoogleClicked");
            Assert.Equal(AppResources.GoogleAuthentication + " | " + AppResources.LoginFailed, Answered());

            Assert.Same(light, Host.CurrentPage);
            Assert.False(App.CurrentUser.IsLightLoggedIn);
        }

        [Fact]
        public void ForgottenPasswordWithAOneTimePasswordSetsANewOneAndSignsIn()
        {
            var email = NewEmail();
            Server.AddLight(email, "Regi1234", 0, true);
            var light = OpenLightLogin();
            TapOn(light, "GetNewPasswordClicked");
            var ask = Shown<AskForNewPasswordLight>();
            Named<Entry>(ask, "EmailEntry").Text = email;
            ClickOn(ask, "GetNewPasswordClicked");
            // The confirmation alert must be closed before the new password layout is awaited.
            Assert.Equal(AppResources.GetNewPassword + " | " + AppResources.AdkForNewPasswordConfirmationLight, Answered());

            WaitFor(() => Named<StackLayout>(ask, "SetNewPasswordLayout").IsVisible);
            Named<Entry>(ask, "OtpPasswordEntry").Text = OtpMailedTo(email);
            Named<Entry>(ask, "PasswordEntry").Text = "Uj54321";
            Named<Entry>(ask, "PasswordEntry2").Text = "Uj54321";
            ClickOn(ask, "SendClicked");

            Shown<MainSearchPage>();
            Assert.True(App.CurrentUser.IsLightLoggedIn);
            // The server now holds the new password.
            Assert.Equal("Uj54321", Server.Light(email, 0).Password);
        }

        [Fact]
        public void ForgottenPasswordShowsItsMessages()
        {
            var light = OpenLightLogin();
            TapOn(light, "GetNewPasswordClicked");
            var ask = Shown<AskForNewPasswordLight>();
            Named<Entry>(ask, "EmailEntry").Text = "vasarlo";
            ClickOn(ask, "GetNewPasswordClicked");
            Assert.Equal(AppResources.EmailFormatError + " | " + AppResources.PleaseCheckThatYouHaveEnteredTheCorrectEmailAddress, Answered());
            // No account with this address: the server's error.
            Named<Entry>(ask, "EmailEntry").Text = NewEmail();
            ClickOn(ask, "GetNewPasswordClicked");
            Assert.StartsWith(AppResources.GetNewPassword + " | ", Answered());
            // After a refused request the page stays on the step that asks for the address.
            Assert.True(Named<StackLayout>(ask, "GetOtpLayout").IsVisible);

            var email = NewEmail();
            Server.AddLight(email, "Regi1234", 0, true);
            Named<Entry>(ask, "EmailEntry").Text = email;
            ClickOn(ask, "GetNewPasswordClicked");
            // The confirmation is closed without checking its text.
            Answered();
            WaitFor(() => Named<StackLayout>(ask, "SetNewPasswordLayout").IsVisible);
            ClickOn(ask, "SendClicked");
            Assert.Equal(AppResources.GetNewPassword + " | " + AppResources.PleaseFillInAllTheFields, Answered());
            Named<Entry>(ask, "OtpPasswordEntry").Text = "000000";
            Named<Entry>(ask, "PasswordEntry").Text = "Uj54321";
            Named<Entry>(ask, "PasswordEntry2").Text = "Uj54322";
            ClickOn(ask, "SendClicked");
            // Mismatched passwords show the registration failure title on this page too.
            Assert.Equal(AppResources.RegistrationFailed + " | " + AppResources.ThePasswordsAreNotTheSame, Answered());
            Named<Entry>(ask, "PasswordEntry2").Text = "Uj54321";
            ClickOn(ask, "SendClicked");
            Assert.StartsWith(AppResources.ErrorMessage + " | ", Answered());

            Assert.Same(ask, Host.CurrentPage);
            Assert.False(App.CurrentUser.IsLightLoggedIn);
            // None of the failed attempts changed the stored password.
            Assert.Equal("Regi1234", Server.Light(email, 0).Password);
        }

        [Fact]
        public void TheStoredLightAccountSignsInAgainAfterARestart()
        {
            var light = OpenLightLogin();
            Named<Entry>(light, "EmailEntry").Text = LightEmail;
            Named<Entry>(light, "PasswordEntry").Text = LightPassword;
            ClickOn(light, "LoginUser");
            Shown<MainSearchPage>();

            var search = OpenSearch();
            // OpenSearch restarts the app, which starts without the light sign-in, as this
            // assertion checks.
            Assert.False(App.CurrentUser.IsLightLoggedIn);
            OpenPreviousPurchases(search);
            // With an account stored, the purchases menu offers it instead of the full login page.
            var again = Shown<LoginLightNotFirstLogin>();
            Assert.Equal(AppResources.LoginAs + " " + LightEmail, Named<Label>(again, "LoginAsButton").Text);
            ClickOn(again, "LoginAs");

            Shown<AvailableInAppProductsForUserPage>();
            Assert.True(App.CurrentUser.IsLightLoggedIn);
            Assert.Equal(0, App.CurrentUser.LightUserType);
        }

        [Fact]
        public void GoogleRegistrationAndFacebookSignInForAnAccountTheTestSignsIn()
        {
            var email = NewEmail();
            // The Google and Facebook prompts return these device accounts; their ids are built
            // from the address's hash, so they change with each new address.
            GoogleClientManager.DeviceAccount = new GoogleUser { Id = "g" + email.GetHashCode(), Email = email };
            FacebookClientManager.DeviceAccount = new Dictionary<string, string> { { "email", email }, { "id", "f" + email.GetHashCode() } };
            try
            {
                var light = OpenLightLogin();
                TapOn(light, null, AppResources.RegistrationCapital);
                ClickOn(light, "RegisterWithGoogleClicked");
                Assert.Equal(" | " + AppResources.RegistrationSuccessful, Answered());
                Shown<MainSearchPage>();
                // Google registration gives type 1.
                Assert.Equal(1, App.CurrentUser.LightUserType);

                // The same address signs in through Facebook, which gives type 2.
                light = OpenLightLogin();
                ClickOn(light, "LoginWithFacebookClicked");
                Shown<MainSearchPage>();
                Assert.True(App.CurrentUser.IsLightLoggedIn);
                Assert.Equal(2, App.CurrentUser.LightUserType);
                Assert.Equal(email, App.CurrentUser.Username);
            }
            finally
            {
                // The static accounts are cleared even when an assertion fails, so other tests see
                // the prompts return no account again.
                GoogleClientManager.DeviceAccount = null;
                FacebookClientManager.DeviceAccount = null;
            }
        }

        [Fact]
        public void TheStoredAccountPageSaysWhenSignInFailsAndOffersOtherAccounts()
        {
            var email = NewEmail();
            var account = Server.AddLight(email, "Vevo1234", 0, true);
            SignedIn(email, "Vevo1234");
            // Meanwhile the password was changed on another device.
            account.Password = "Masik123";

            OpenPreviousPurchases(OpenSearch());
            var again = Shown<LoginLightNotFirstLogin>();
            ClickOn(again, "LoginAs");
            // The stored password no longer matches, so signing in as the stored account fails and
            // the user stays signed out.
            Assert.Equal(" | " + AppResources.LoginFailed, Answered());
            Assert.False(App.CurrentUser.IsLightLoggedIn);

            // This offers the full login page for another account.
            ClickOn(again, "LoginWithAnotherLightUser");
            var light = Shown<LoginLightPageTabbed>();
            SignInOn(light, email, "Masik123");
            Shown<AvailableInAppProductsForUserPage>();
            Assert.True(App.CurrentUser.IsLightLoggedIn);
        }

        [Fact]
        public void CompanyProductsShowStorePricesAndAnUnpaidPurchaseRegistersNothing()
        {
            var email = NewEmail();
            Server.AddLight(email, "Vevo1234", 0, true);
            // Prices go into the billing implementation's static table; the finally block clears
            // it for the other tests.
            InAppBillingImplementation.ProductPrices["hu.melleno.cegriport"] = "1 990 Ft";
            InAppBillingImplementation.ProductPrices["hu.melleno.merleg"] = "2 990 Ft";
            try
            {
                var products = OpenProducts(OpenSearch());
                // The list keeps this order of store ids.
                Assert.Equal(new[] { "hu.melleno.cegriport", "hu.melleno.cegkivonat", "hu.melleno.merleg" },
                    Rows<StoreProduct>(products, "AvailableProductList").Select(p => p.storeid));
                Assert.Equal("1 990 Ft", BuyButton(products, "hu.melleno.cegriport").Text);
                Assert.Equal("2 990 Ft", BuyButton(products, "hu.melleno.merleg").Text);
                // A product the store does not know has no price.
                Assert.Null(BuyButton(products, "hu.melleno.cegkivonat").Text);

                // Buying needs a purchase account first.
                Click(BuyButton(products, "hu.melleno.cegriport"));
                // Signing in from a buy click returns to the same products page, not the search.
                SignInOn(Shown<LoginLightPageTabbed>(), email, "Vevo1234");
                Assert.Same(products, Shown<AvailableInAppProductsForCompanyPage>());
                WaitFor(() => Named<Label>(products, "PurchasedInAppCompanyDataLabel").IsVisible);

                Click(BuyButton(products, "hu.melleno.cegriport"));
                // The confirmation ends with a question mark, a line break and the product name
                // taken from its row.
                Assert.Equal(" | " + AppResources.WouldYouLikeToBuyTheFollowingProduct + "?\n" + ProductName(products, "hu.melleno.cegriport"), AlertShown());
                Host.AnswerAlert(true);
                // The store refuses the purchase, so nothing is registered with the server.
                Assert.Equal(" | " + AppResources.PurchaseFailed, Answered());
                Host.Pump();
                Assert.Same(products, Host.CurrentPage);
                Assert.Empty(Server.PurchasesOf(email, 0));
            }
            finally
            {
                InAppBillingImplementation.ProductPrices.Clear();
            }
        }

        [Fact]
        public void APurchaseTheStoreLetsThroughIsRegisteredAndTheUsersPurchasesOpen()
        {
            var email = NewEmail();
            Server.AddLight(email, "Vevo1234", 0, true);
            var products = OpenProducts(SignedIn(email, "Vevo1234"));

            // Opens the store for the purchase that follows.
            InAppBillingImplementation.AllowNextPurchase();
            Click(BuyButton(products, "hu.melleno.cegriport"));
            // The confirmation text is read only so that the alert can be answered.
            AlertShown();
            Host.AnswerAlert(true);

            var mine = Shown<AvailableInAppProductsForUserPage>();
            var purchase = Assert.Single(Server.PurchasesOf(email, 0));
            Assert.Equal("hu.melleno.cegriport", purchase.Storeid);
            // The purchase is registered for the company whose products page it came from.
            Assert.Equal("0109123456", purchase.Cid);
            // The user's purchases page fills asynchronously, so the test waits for the new
            // purchase's row.
            WaitFor(() => Rows<PurchasedProduct>(mine).Any(p => p.purchaseid == purchase.Id));
        }

        [Fact]
        public void ADeferredPaymentOrDecliningRegistersNothing()
        {
            var email = NewEmail();
            Server.AddLight(email, "Vevo1234", 0, true);
            var products = OpenProducts(SignedIn(email, "Vevo1234"));

            // The store reports the next payment as deferred.
            InAppBillingImplementation.AllowNextPurchase(PurchaseState.Deferred);
            Click(BuyButton(products, "hu.melleno.cegriport"));
            AlertShown();
            Host.AnswerAlert(true);
            Assert.Equal(" | " + AppResources.FinishPaymentAlert, Answered());

            Click(BuyButton(products, "hu.melleno.cegriport"));
            AlertShown();
            // Declining the confirmation.
            Host.AnswerAlert(false);
            // ShowAlert.Answer becomes false once the app has taken the refusal.
            WaitFor(() => ShowAlert.Answer == false);

            Host.Pump();
            Assert.Same(products, Host.CurrentPage);
            Assert.Empty(Host.Alerts);
            Assert.Empty(Server.PurchasesOf(email, 0));
        }

        [Fact]
        public void TheUsersPurchasesAreListedAndRefreshedWhileShown()
        {
            var email = NewEmail();
            Server.AddLight(email, "Vevo1234", 0, true);
            var search = SignedIn(email, "Vevo1234");
            var expired = Server.AddPurchase(email, 0, "hu.melleno.cegkivonat", "0109123456");
            // Dated 31 days back, so this purchase counts as expired.
            expired.Created = DateTime.Now.AddDays(-31);
            // Bought just now: the server has its files ready in two seconds.
            var first = Server.AddPurchase(email, 0, "hu.melleno.cegriport", "0109123456");
            OpenPreviousPurchases(search);
            var mine = Shown<AvailableInAppProductsForUserPage>();

            WaitFor(() => Rows<PurchasedProduct>(mine).Count == 2);
            // While the files are pending, the button shows the pending text.
            Assert.Equal(AppResources.PendingCapital, OpenButton(mine, first.Id).Text);
            // A pending purchase and an expired one open nothing.
            Click(OpenButton(mine, first.Id));
            Click(OpenButton(mine, expired.Id));
            // Neither click opened a page.
            Assert.Same(mine, Host.CurrentPage);

            // Bought meanwhile: it comes at the top, and the first one gets ready.
            var second = Server.AddPurchase(email, 0, "hu.melleno.merleg", "0109123456");
            // The list changes on a background task, so WaitForBackground polls; all three must
            // hold together: the new purchase first, the first one open, and its single file
            // listed.
            WaitForBackground(() => Rows<PurchasedProduct>(mine).First().purchaseid == second.Id
                && OpenButton(mine, first.Id).Text == AppResources.OpenCapital
                && ((PurchasedProduct)OpenButton(mine, first.Id).BindingContext).productlist.Count == 1);

            // The purchase's item is passed so that TapOn picks the share tap on that row.
            TapOn(mine, "ShareButtonClicked", OpenButton(mine, first.Id).BindingContext);
            var shared = System.IO.Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, "cegriport_0109123456.html");
            // Device requests are kept as text lines; the test looks for the share request naming
            // the cached file.
            WaitFor(() => DeviceRequests().Contains("Share: " + AppResources.Share + "; file " + shared));
            Click(OpenButton(mine, first.Id));
            var viewer = Shown<WebContentViewerPage>();
            Assert.Contains("Kovács", ((HtmlWebViewSource)Named<WebView>(viewer, "ContentWebView").Source).Html);
        }

        [Fact]
        public void APurchasesFilesOpenAndShare()
        {
            var email = NewEmail();
            Server.AddLight(email, "Vevo1234", 0, true);
            var search = SignedIn(email, "Vevo1234");
            // Bought a minute ago: its files are ready.
            var purchase = Server.AddPurchase(email, 0, "hu.melleno.merleg", "0109123456");
            // A minute old, well past the two seconds the server needs, so the files are ready at
            // once.
            purchase.Created = DateTime.Now.AddMinutes(-1);
            OpenPreviousPurchases(search);
            var mine = Shown<AvailableInAppProductsForUserPage>();
            WaitFor(() => Rows<PurchasedProduct>(mine).Count == 1);
            Click(OpenButton(mine, purchase.Id));

            var files = Shown<InAppProductFileListPage>();
            var list = Rows<PurchasedProductFile>(files);
            Assert.Equal(new[] { "pdf", "pdf", "html" }, list.Select(f => f.extension));
            // The first file is tapped through the list view's item-tapped event.
            All(files).OfType<SfListView>().First().SendItemTapped(list[0]);
            var pdf = Shown<PdfViewerPage>();
            var path = System.IO.Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, list[0].filename + ".pdf");
            WaitFor(() => DeviceRequests().Contains("Launcher: file " + path));
            // The cached PDF has the same bytes as the server's file.
            Assert.Equal(Server.ReadFile(list[0].filename + ".pdf"), System.IO.File.ReadAllBytes(path));
            Back();

            // The HTML file is opened by the visible button bound to it.
            Click(Shown(Shown<InAppProductFileListPage>()).OfType<Button>().Single(b => b.BindingContext == list[2]));
            var viewer = Shown<WebContentViewerPage>();
            Assert.Contains("<html", ((HtmlWebViewSource)Named<WebView>(viewer, "ContentWebView").Source).Html);
            Back();

            TapOn(Shown<InAppProductFileListPage>(), "ShareButtonClicked", list[1]);
            var shared = System.IO.Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, list[1].filename + ".pdf");
            WaitFor(() => DeviceRequests().Contains("Share: " + AppResources.Share + "; file " + shared));
        }

        [Fact]
        public void ProductInformationOpensAtTheProduct()
        {
            var products = OpenProducts(OpenSearch());
            // As the page's renderer would, take the scroll the page asks for when it is shown.
            ScrollToRequestedEventArgs scroll = null;
            ((NavigationPage)Application.Current.MainPage).Pushed += (sender, e) =>
                ((IScrollViewController)Named<ScrollView>(e.Page, "scrollview")).ScrollToRequested += (s, request) => scroll = request;
            TapOn(products, "ProductInfoClicked", Rows<StoreProduct>(products, "AvailableProductList").Single(p => p.storeid == "hu.melleno.merleg"));

            var info = Shown<ProductInformation>();
            Assert.NotNull(scroll);
            var tile = (Element)scroll.Element;
            // The scrolled-to tile carries the product's store id as its StyleId.
            Assert.Equal("hu.melleno.merleg", tile.StyleId);
            Assert.Contains(AppResources.ProductBalance, Host.Describe(info));
            Assert.Contains(All(tile).OfType<Label>(), l => l.Text == AppResources.ProductBalance);
        }

        // ---- helpers ----

        /// <summary>The open alert's title and message; then the alert is closed.</summary>
        static string Answered()
        {
            var text = AlertShown();
            Host.AnswerAlert(false);
            return text;
        }

        static MainSearchPage SignedIn(string email, string password)
        {
            var light = OpenLightLogin();
            SignInOn(light, email, password);
            return Shown<MainSearchPage>();
        }

        static void SignInOn(LoginLightPageTabbed light, string email, string password)
        {
            Named<Entry>(light, "EmailEntry").Text = email;
            Named<Entry>(light, "PasswordEntry").Text = password;
            ClickOn(light, "LoginUser");
            // Waits only until the login page is no longer current; the page that follows depends
            // on where the sign-in was opened from.
            WaitFor(() => Host.CurrentPage != light);
        }

        /// <summary>The company's page, found by the search, then its in-app products.</summary>
        static AvailableInAppProductsForCompanyPage OpenProducts(MainSearchPage search)
        {
            Named<Entry>(search, "SearchEntry").Text = "Kovács és Társa";
            ClickOn(search, "SearchClicked");
            // The company list's message, when the server has one for this device, comes first.
            WaitFor(() => Host.CurrentPage is CompanyPage || Host.CurrentPage is MarketingMessagePage);
            if (Host.CurrentPage is MarketingMessagePage)
            {
                Back();
            }
            var company = Shown<CompanyPage>();
            var button = Named<VisualElement>(company, "ShowAvailableInAppProductsButton");
            // Waits for the button to take the green color from the app's resources before
            // clicking it.
            WaitFor(() => button.BackgroundColor == (Color)Application.Current.Resources["LoginGreenColor"]);
            Click(button);
            var products = Shown<AvailableInAppProductsForCompanyPage>();
            // The product rows arrive asynchronously, so at least one must be present before
            // returning.
            WaitFor(() => Rows<StoreProduct>(products, "AvailableProductList").Count > 0);
            return products;
        }

        /// <summary>
        /// The items of a list's rows shown: a bindable layout's by its name, else the page's list
        /// view's.
        /// </summary>
        static List<T> Rows<T>(Element page, string name = null)
        {
            // With a name, the named element is the list; otherwise the first list view anywhere
            // in the page.
            var list = name != null ? Named<VisualElement>(page, name) : All(page).OfType<SfListView>().First();
            // A hidden list yields no rows.
            if (!list.IsVisible)
            {
                return new List<T>();
            }
            // Rows are the binding contexts of visible views under the list, deduplicated because
            // several views in a row share one item.
            return ((IElementController)list).LogicalChildren.SelectMany(Shown).OfType<View>()
                .Select(v => v.BindingContext).OfType<T>().Distinct().ToList();
        }

        static Button BuyButton(Element page, string storeid)
        {
            // Single throws unless exactly one visible button is bound to this product.
            return Shown(Named<StackLayout>(page, "AvailableProductList")).OfType<Button>()
                .Single(b => (b.BindingContext as StoreProduct)?.storeid == storeid);
        }

        static string ProductName(Element page, string storeid)
        {
            return Rows<StoreProduct>(page, "AvailableProductList").Single(p => p.storeid == storeid).productname;
        }

        static Button OpenButton(Element page, int purchaseid)
        {
            // Single throws unless exactly one visible button is bound to this purchase.
            return Shown(page).OfType<Button>().Single(b => (b.BindingContext as PurchasedProduct)?.purchaseid == purchaseid);
        }

        /// <summary>
        /// Waits for what the app changes on a background task without handing it to the main
        /// thread (which the pump would wake up for): checks every 100 ms.
        /// </summary>
        static void WaitForBackground(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            // Pump returns true once the condition holds, checked every 100 ms; after 20 seconds
            // the assertion fails and shows the screen.
            while (!Host.Pump(condition, 100))
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "Shown: " + Describe());
            }
        }

        /// <summary>The device's back button.</summary>
        static void Back()
        {
            // Unlike a direct pop, this presses back on the main page, which also closes the
            // message and tutorial pages.
            Application.Current.MainPage.SendBackButtonPressed();
            Host.Pump();
        }

        static List<string> DeviceRequests()
        {
            // The log can be written from other threads, so it is copied under its lock.
            lock (Xamarin.Essentials.DeviceRequests.Log)
            {
                return Xamarin.Essentials.DeviceRequests.Log.ToList();
            }
        }

        static void OpenPreviousPurchases(MainSearchPage search)
        {
            TapOn(search, "MenuButtonClicked");
            TapOn(search, "InAppPurchasesClicked");
        }

        static string NewEmail()
        {
            // A new address per call from the first 8 hex digits of a GUID, so each test registers
            // an address never used before.
            return "vevo" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@pelda.example";
        }

        /// <summary>The one-time password in the last "e-mail" the server sent to the address.</summary>
        static string OtpMailedTo(string email)
        {
            string mail;
            lock (Server.Mails)
            {
                // The server's mail log is locked while read, and the newest mail addressed to
                // this e-mail is taken.
                mail = Server.Mails.Last(m => m.StartsWith("To: " + email + "\n"));
            }
            // The code is the last six digits of the mail after trailing whitespace is trimmed;
            // with no match, Value is empty.
            return Regex.Match(mail.TrimEnd(), @"\d{6}$").Value;
        }

        /// <summary>
        /// A start of the app: the tutorial or the message shown first is closed, then "continue
        /// without login".
        /// </summary>
        static MainSearchPage OpenSearch()
        {
            Start();
            // Depending on earlier starts, the tutorial or a message comes first; either one is
            // closed with back.
            if (Host.CurrentPage is TutorialPage || Host.CurrentPage is MarketingMessagePage)
            {
                Back();
            }
            var login = Shown<LoginPage>();
            ClickOn(login, "LightButtonClicked");
            return Shown<MainSearchPage>();
        }

        static LoginLightPageTabbed OpenLightLogin()
        {
            var search = OpenSearch();
            ClickOn(search, "LoginLightClicked");
            return Shown<LoginLightPageTabbed>();
        }

        /// <summary>Clicks the shown button whose Clicked event runs the given handler.</summary>
        static void ClickOn(Element root, string handler)
        {
            // Only a button-like element whose Clicked event runs the handler matches; the first
            // shown one is clicked.
            var button = Shown(root).OfType<VisualElement>().FirstOrDefault(e => e is IButtonController && Runs(e, "Clicked", handler));
            Assert.True(button != null, handler + " not shown: " + Describe());
            Click(button);
        }

        /// <summary>
        /// Taps the shown element whose tap recognizer runs the given handler (any, when none is
        /// given), and, when given, whose label text is the given one, or whose item is the given one.
        /// </summary>
        static void TapOn(Element root, string handler, object textOrItem = null)
        {
            // A string filters labels by their text; any other object filters views by their
            // binding context.
            foreach (var view in Shown(root).OfType<View>().Where(v => textOrItem == null || (textOrItem is string text ? (v as Label)?.Text == text : v.BindingContext == textOrItem)))
            {
                // The first view whose recognizer matches is tapped, then the search stops.
                var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault(t => handler == null || Runs(t, "Tapped", handler));
                if (tap != null)
                {
                    tap.SendTapped(view);
                    Host.Pump();
                    return;
                }
            }
            Assert.Fail(handler + " not shown: " + Describe());
        }

        static IEnumerable<Element> All(Element element)
        {
            // Unlike Shown, this includes hidden elements; each children list is copied before
            // recursing.
            return new[] { element }.Concat(((IElementController)element).LogicalChildren.ToList().SelectMany(All));
        }

        static IEnumerable<Element> Shown(Element element)
        {
            // A hidden element hides its whole subtree.
            if (element is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                foreach (var inner in Shown(child))
                {
                    yield return inner;
                }
            }
        }

        static bool Runs(object source, string eventName, string handler)
        {
            // Walks up the type hierarchy because the event's field lives on the class that
            // declares it, e.g. Clicked on Button, not on a subclass.
            for (var type = source.GetType(); type != null; type = type.BaseType)
            {
                // A field-like C# event is stored in a private instance field with the event's
                // name, holding the subscribed delegate.
                var field = type.GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                {
                    // Only handler method names are compared, so any handler with that name
                    // matches, whichever object it belongs to.
                    return field.GetValue(source) is Delegate d && d.GetInvocationList().Any(x => x.Method.Name == handler);
                }
            }
            // No type declares such a field, so the element runs no handler for this event.
            return false;
        }
    }
}
