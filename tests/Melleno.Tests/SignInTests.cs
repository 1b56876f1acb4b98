using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Message = GalralorServer.Message;
using HeadlessPlatform;
using Melleno.Logic.Helpers;
using Melleno.Models.SharedPreferences;
using Melleno.Pages;
using Melleno.Resx;
using Melleno.Views;
using Syncfusion.SfNavigationDrawer.XForms;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Melleno.Tests
{
    public class SignInTests : AppHarness
    {
        [Fact]
        public void TutorialPagesThroughTheSlidesAndClosesToSignInOrSearch()
        {
            Start();
            var tutorial = Shown<TutorialPage>();
            var carousel = Named<CarouselView>(tutorial, "TutorialCarousel");
            var slides = (IList)carousel.ItemsSource;
            Assert.Equal(6, slides.Count);
            View slide = null;
            // No renderer builds the slides here, so each one is rebuilt from the template after
            // Position and CurrentItem are set; slide keeps the last one, index 5, for the close
            // tap after the loop.
            for (int i = 0; i < slides.Count; i++)
            {
                // A swipe: the platform moves the carousel's position and item on.
                carousel.Position = i;
                carousel.CurrentItem = slides[i];
                Host.Pump();
                slide = Slide(carousel);
                // The first slide welcomes the user and has no icon.
                Assert.True(i > 0 || !Tree(slide).OfType<StackLayout>().Any(l => l.IsVisible && l.Children.OfType<Label>().Any(c => c.Text == "noimage")));
                // Only the last slide shows the image that closes the tutorial.
                Assert.Equal(i == slides.Count - 1, Tapper(slide, "CloseWindow").IsVisible);
            }
            // With no remembered user, closing the tutorial makes the sign-in page the navigation
            // root, hence the single-entry stack check.
            Tap(Tapper(slide, "CloseWindow"));
            Shown<LoginPage>();
            Assert.Single(Host.CurrentPage.Navigation.NavigationStack);

            // A remembered user is signed in while the tutorial shows; closing it leads to search.
            Preferences.Set("ShowTutorial", true);
            Remember("teszt.elek", "Teszt1234");
            // The second Start reads the same data folder, so the ShowTutorial flag and the
            // remembered credentials written above are in effect for the new app.
            Start();
            tutorial = Shown<TutorialPage>();
            tutorial.SendBackButtonPressed();
            Shown<MainSearchPage>();
            Assert.True(App.CurrentUser.IsLoggedIn);
        }

        [Fact]
        public void MessageIsReadAndAnOptOutMessageIsNotShownAgain()
        {
            Start();
            Shown<TutorialPage>();
            // The first start shows the tutorial; only the second start on the same folder reaches
            // the marketing message.
            Start();
            var page = Shown<MarketingMessagePage>();
            var webView = Named<WebView>(page, "webView");
            // Waiting for id 1 in ReadMessages.json as well as for the HTML keeps the later Start
            // from reading a history that has not been written yet.
            WaitFor(() => webView.Source is HtmlWebViewSource && Saved("ReadMessages.json", 1));
            var html = ((HtmlWebViewSource)webView.Source).Html;
            // Html holds one text per language, so the test accepts whichever version the app
            // chose.
            Assert.Contains(Server.Data.Messages.First(m => m.Id == 1).Html.Values, h => html.Contains(h));
            Assert.False(Named<SfCheckBox>(page, "DoNotShowAgainCheckBox").IsVisible);
            var next = Named<SfButton>(page, "NextButton");
            WaitFor(() => next.IsEnabled);
            Click(next);
            Shown<LoginPage>();

            // An opt-out message comes back on every start until "don't show again" is ticked.
            var optOut = new Message
            {
                Id = 90, Type = "newsletter", Show = "opt_out", Date = DateTime.Today.AddDays(-1), ValidTo = DateTime.Today.AddDays(30),
                Title = new Dictionary<string, string> { ["hu"] = "Hírlevél", ["en"] = "Newsletter" },
                Html = new Dictionary<string, string> { ["hu"] = "<p>Hírlevél</p>", ["en"] = "<p>Newsletter</p>" }
            };
            // Server data is shared by every test through the static server, so the finally block
            // removes this message again, or later starts would meet it.
            Server.Data.Messages.Add(optOut);
            try
            {
                Start();
                page = Shown<MarketingMessagePage>();
                var checkBox = Named<SfCheckBox>(page, "DoNotShowAgainCheckBox");
                WaitFor(() => checkBox.IsVisible);
                Click(checkBox);
                next = Named<SfButton>(page, "NextButton");
                WaitFor(() => next.IsEnabled);
                Click(next);
                Shown<LoginPage>();
                // The next Start reads OptOutMessages.json from disk, so id 90 must be saved there
                // before it; with it saved, that start goes straight to the sign-in page.
                WaitFor(() => Saved("OptOutMessages.json", 90));

                Start();
                Shown<LoginPage>();
            }
            finally
            {
                Server.Data.Messages.Remove(optOut);
            }
        }

        [Fact]
        public void SignInAcceptsTheTermsLoadsTheProfileAndIsRememberedForTheNextStart()
        {
            // A subscriber with the CegKivonat right who has not accepted the terms yet; NewName
            // keeps the account apart from those of other tests.
            var account = Server.AddSubscriber(NewName(), "Titok123", new[] { "CegKivonat" });
            var login = SignInPage();
            // Ticking RememberMe before signing in is what stores the credentials checked below
            // and lets the next Start sign in by itself.
            Click(Named<SfCheckBox>(login, "RememberMeCheckBox"));
            SignIn(login, account.Username, "Titok123");

            // The user has not accepted the terms yet: the terms message comes first.
            var terms = Shown<MarketingMessagePage>();
            Assert.Equal(AppResources.AcceptCapital, Named<Label>(terms, "MarketingButton").Text);
            var accept = Named<SfButton>(terms, "NextButton");
            WaitFor(() => accept.IsEnabled);
            Click(accept);
            Shown<MainSearchPage>();
            // The profile name arrives after the page change, so the test waits for it before
            // checking the other user values.
            WaitFor(() => App.CurrentUser.Name == account.Name);
            // Id 5 in Accepted is the server's record of the accepted terms;
            // DecliningTheTermsSignsOut checks that it stays absent.
            Assert.Contains(5, account.Accepted);
            Assert.True(App.CurrentUser.IsLoggedIn);
            Assert.True(App.CurrentUser.IsPremium);
            // Main search replaces the sign-in page as the root instead of being pushed on top of
            // it.
            Assert.Single(Host.CurrentPage.Navigation.NavigationStack);
            Assert.True(SharedPreferences.RememberMe);
            Assert.Equal(account.Username, SharedPreferences.LastUsedUserName);
            Assert.Equal("Titok123", SharedPreferences.LastUsedPassword);
            // The password is kept in the secure storage, not in the plain preferences.
            Assert.Equal("", Preferences.Get("LastUsedPassword", ""));

            // The next start signs in by itself; the newsletter not read yet comes first.
            Start();
            var newsletter = Shown<MarketingMessagePage>();
            Assert.True(App.CurrentUser.IsLoggedIn);
            Assert.True(App.CurrentUser.IsPremium);
            Assert.Equal(account.Name, App.CurrentUser.Name);
            var close = Named<SfButton>(newsletter, "NextButton");
            WaitFor(() => close.IsEnabled);
            Click(close);
            Shown<MainSearchPage>();
        }

        [Fact]
        public void DecliningTheTermsSignsOut()
        {
            // No rights and no accepted terms, so the terms message follows the sign-in.
            var account = Server.AddSubscriber(NewName(), "Titok123", new string[0]);
            var login = SignInPage();
            SignIn(login, account.Username, "Titok123");
            var terms = Shown<MarketingMessagePage>();
            // The terms page's decline is the element whose tap reaches BackButtonClicked.
            Tap(Tapper(terms, "BackButtonClicked"));
            Shown<LoginPage>();
            var busy = Named<ActivityIndicator>(login, "LoginBusyIndicator");
            // The busy indicator stops once the server has answered the logout.
            WaitFor(() => !App.CurrentUser.IsLoggedIn && !busy.IsRunning);
            Assert.DoesNotContain(5, account.Accepted);
            Assert.Empty(App.CurrentUser.Rights);
        }

        [Fact]
        public void SignInShowsItsMessagesForAnEmptyFieldAWrongPasswordAndARefusal()
        {
            var login = SignInPage();
            // Only the user name is filled in; the missing password gets the same alert as the
            // wrong password below.
            Named<Entry>(login, "UserNameEntry").Text = "teszt.elek";
            Click(Clicker(login, "LoginUser"));
            Assert.Equal(AppResources.LoginFailed + " | " + AppResources.WrongUsernameOrPassword, AlertShown());
            // AlertShown reads the first alert in the list, so each alert is answered before the
            // next check.
            Host.AnswerAlert(false);

            SignIn(login, "teszt.elek", "Rossz1234");
            Assert.Equal(AppResources.LoginFailed + " | " + AppResources.WrongUsernameOrPassword, AlertShown());
            Host.AnswerAlert(false);
            var busy = Named<ActivityIndicator>(login, "LoginBusyIndicator");
            // The indicator stopping shows that the wrong-password attempt has ended before the
            // next one starts.
            WaitFor(() => !busy.IsRunning);

            // The server refuses an expired subscription with valid:false and its own text.
            var account = Server.AddSubscriber(NewName(), "Titok123", new string[0]);
            // A ValidTo of yesterday makes the server refuse the account; the alert has an empty
            // title and carries the server's Hungarian or English text.
            account.ValidTo = DateTime.Today.AddDays(-1);
            SignIn(login, account.Username, "Titok123");
            var alert = AlertShown();
            Assert.True(alert == " | Az előfizetése lejárt." || alert == " | Your subscription has expired.", alert);
            Assert.False(App.CurrentUser.IsLoggedIn);
            Assert.IsType<LoginPage>(Host.CurrentPage);

            // The refusal leaves the page free: another account signs in at once.
            Host.AnswerAlert(false);
            WaitFor(() => !busy.IsRunning);
            SignIn(login, "teszt.elek", "Teszt1234");
            WaitFor(() => App.CurrentUser.IsLoggedIn);
        }

        [Fact]
        public void AnEndedSessionShowsOneSignInPageAndItTakesTheSignIn()
        {
            var account = Server.AddSubscriber(NewName(), "Titok123", new[] { "CegKivonat" });
            account.Accepted.Add(5);
            Remember(account.Username, "Titok123");
            var app = Start();
            Shown<TutorialPage>().SendBackButtonPressed();
            var search = Shown<MainSearchPage>();

            // The server ends the session and the password was changed elsewhere, so the token
            // can't be renewed: the next call is refused.
            var dc = typeof(App).GetField("_dependencyContainer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app);
            // The app's API client and its private _token are read by reflection, so the server
            // can drop exactly this session.
            var client = ((DependencyContainer)dc).Client;
            Server.DropToken((string)client.GetType().GetField("_token", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client));
            // With the password changed, the stored credentials can no longer renew the token, so
            // the next request fails with NoPermission.
            account.Password = "Masik456";
            // Opening the saved companies is the request that meets the dropped session.
            Tap(Tapper(search, "SavedCompaniesClicked"));
            var login = Shown<LoginPage>();
            Assert.Equal(" | " + AppResources.NoPermission, AlertShown());
            Host.AnswerAlert(false);

            // The failed renewal made no sign-in page of its own that would answer the app's messages.
            Host.Pump(() => false, 1000);
            // After a second of pumping, the static LoginPage.myLoginPage must still be the page
            // on screen, so the sign-in below goes to it.
            Assert.Same(login, LoginPage.myLoginPage);
            SignIn(login, account.Username, "Masik456");
            WaitFor(() => App.CurrentUser.IsLoggedIn && Host.CurrentPage is MainSearchPage);
        }

        [Fact]
        public void ForgotPasswordSendsANewOneAndRefusesAMalformedAddress()
        {
            var account = Server.AddSubscriber(NewName(), "Titok123", new string[0]);
            var login = SignInPage();
            Tap(Tapper(login, "GetNewPasswordClicked"));
            var ask = Shown<AskForNewPassword>();
            var email = Named<Entry>(ask, "EmailEntry");
            var send = Clicker(ask, "GetNewPasswordClicked");

            // A text with no @ or domain gets the format alert.
            email.Text = "nem.email.cim";
            Click(send);
            Assert.Equal(AppResources.EmailFormatError + " | " + AppResources.PleaseCheckThatYouHaveEnteredTheCorrectEmailAddress, AlertShown());
            Host.AnswerAlert(false);

            // An address that belongs to no user: the server's error text.
            email.Text = "senki@pelda.example";
            Click(send);
            var alert = AlertShown();
            Assert.True(alert == AppResources.GetNewPassword + " | Ehhez az e-mail címhez nem tartozik felhasználó."
                || alert == AppResources.GetNewPassword + " | No user belongs to this e-mail address.", alert);
            Host.AnswerAlert(false);

            email.Text = account.Email;
            Click(send);
            Assert.Equal(AppResources.GetNewPassword + " | " + AppResources.AdkForNewPasswordConfirmation, AlertShown());
            // The server sets a new password and records a mail whose text begins with the To line
            // and contains that password.
            Assert.NotEqual("Titok123", account.Password);
            Assert.Contains(Server.Mails, m => m.StartsWith("To: " + account.Email) && m.Contains(account.Password));
        }

        [Fact]
        public void ContactInformationHandsPhoneMailAndWebToTheDevice()
        {
            var login = SignInPage();
            Tap(Tapper(login, "InformationClicked"));
            var info = Shown<LoginInformationPage>();
            // Hand adds to Log under the same lock; clearing it first leaves only this page's
            // three requests to compare.
            lock (DeviceRequests.Log)
            {
                DeviceRequests.Log.Clear();
            }
            Tap(Tapper(info, "PhoneButtonClicked"));
            Tap(Tapper(info, "EmailButtonClicked"));
            Tap(Tapper(info, "WebButtonClicked"));
            // The count is awaited before the order is compared, in case a request reaches Log
            // only during a later pump.
            WaitFor(() => DeviceRequests.Log.Count == 3);
            Assert.Equal(new[] { "Launcher: tel:+36-1-555-0100", "Launcher: mailto:info@contact.example", "Launcher: http://www.contact.example/" }, DeviceRequests.Log);
        }

        [Fact]
        public void SignOutFromTheMenuThenContinueWithoutSigningIn()
        {
            Remember("teszt.elek", "Teszt1234");
            Start();
            Shown<TutorialPage>().SendBackButtonPressed();
            var search = Shown<MainSearchPage>();
            Assert.True(App.CurrentUser.IsLoggedIn);

            Tap(Tapper(search, "MenuButtonClicked"));
            var drawer = Named<SfNavigationDrawer>(search, "SlideInMenu");
            Assert.True(drawer.IsOpen);
            // The drawer header's button, wired to HeaderButtonClicked, is the sign-out entry.
            Tap(Tapper((SlideInMenuHeader)drawer.DrawerSettings.DrawerHeaderView, "HeaderButtonClicked"));
            var login = Shown<LoginPage>();
            // The sign-in page comes only after the server accepted the logout.
            Assert.Equal(" | " + AppResources.LogoutSuccessfull, AlertShown());
            Host.AnswerAlert(false);
            Assert.Single(login.Navigation.NavigationStack);
            WaitFor(() => !App.CurrentUser.IsLoggedIn);
            // Signing out clears the remembered flag and both stored credentials, so a later start
            // would not sign in by itself.
            Assert.False(SharedPreferences.RememberMe);
            Assert.Equal("", SharedPreferences.LastUsedUserName);
            Assert.Equal("", SharedPreferences.LastUsedPassword);

            // LightButtonClicked goes on without signing in: main search becomes the root and
            // shows the signed-out header.
            Click(Clicker(login, "LightButtonClicked"));
            search = Shown<MainSearchPage>();
            Assert.Single(search.Navigation.NavigationStack);
            Assert.False(App.CurrentUser.IsLoggedIn);
            Assert.Equal(AppResources.HomepageHeaderLightText, Named<Label>(search, "HomepageHeaderText").Text);

            // The server's messages are listed as they are before any sign-in.
            Tap(Tapper(search, "MenuButtonClicked"));
            Tap(Tapper(Named<SfNavigationDrawer>(search, "SlideInMenu").DrawerSettings.DrawerContentView, "NotificationsClicked"));
            var list = Shown<NotificationListPage>();
            var listView = Named<Syncfusion.ListView.XForms.SfListView>(list, "listView");
            WaitFor(() => listView.ItemsSource != null);
            Assert.Equal(4, listView.ItemsSource.Cast<object>().Count());
            // A second of pumping checks that no later navigation replaces the list.
            Host.Pump(() => false, 1000);
            Assert.Same(list, Host.CurrentPage);
        }

        // The sign-in page of a new install: the tutorial closed by the back button.
        static LoginPage SignInPage()
        {
            Start();
            Shown<TutorialPage>().SendBackButtonPressed();
            var login = Shown<LoginPage>();
            // The apps of earlier tests end here, as their processes would: MessagingCenter holds
            // their sign-in pages weakly, so once collected they no longer answer this one's messages.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            return login;
        }

        /// <summary>
        /// It only fills the entries and clicks; it does not wait for the answer, so callers wait
        /// through Shown, WaitFor or AlertShown.
        /// </summary>
        static void SignIn(LoginPage login, string name, string password)
        {
            Named<Entry>(login, "UserNameEntry").Text = name;
            Named<Entry>(login, "PasswordEntry").Text = password;
            Click(Clicker(login, "LoginUser"));
        }

        static void Remember(string name, string password)
        {
            // Writes the settings a sign-in with RememberMe ticked would leave, so the next Start
            // signs in by itself.
            SharedPreferences.RememberMe = true;
            SharedPreferences.LastUsedUserName = name;
            SharedPreferences.LastUsedPassword = password;
        }

        // The message histories are written in the background; a new start reads them from disk.
        static bool Saved(string file, int id)
        {
            try
            {
                return System.Text.Json.JsonSerializer.Deserialize<List<int>>(File.ReadAllText(Path.Combine(FileSystem.AppDataDirectory, file))).Contains(id);
            }
            catch (Exception)
            {
                // A file not yet written, or written only in part, fails to read or parse and
                // counts as not saved, so WaitFor keeps polling.
                return false;
            }
        }

        static string NewName()
        {
            // "uj." and the first 8 hex digits of a new GUID, for example uj.3f2a9c1b, so each
            // account added to the shared server gets its own name.
            return "uj." + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        // The slide the carousel shows, built from its template as the platform would.
        static View Slide(CarouselView carousel)
        {
            var slide = (View)carousel.ItemTemplate.CreateContent();
            // Making it a logical child gives the slide a parent, as a shown slide would have,
            // before its binding context is set.
            carousel.AddLogicalChild(slide);
            slide.BindingContext = carousel.CurrentItem;
            return slide;
        }

        // The element whose tap reaches the given handler.
        static View Tapper(Element root, string handler)
        {
            // An event cannot be read from outside its class, so the private Tapped field is read
            // instead; the first matching view in tree order wins, and First throws when none
            // matches.
            var tapped = typeof(TapGestureRecognizer).GetField("Tapped", BindingFlags.Instance | BindingFlags.NonPublic);
            return Tree(root).OfType<View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>()
                .Any(t => Handles((Delegate)tapped.GetValue(t), handler)));
        }

        // The button (Forms or Syncfusion) whose click reaches the given handler.
        static VisualElement Clicker(Element root, string handler)
        {
            // Forms Button and Syncfusion SfButton each keep their own private Clicked field, so
            // both are read and an element matches through whichever type it has.
            var button = typeof(Button).GetField("Clicked", BindingFlags.Instance | BindingFlags.NonPublic);
            var sfButton = typeof(SfButton).GetField("Clicked", BindingFlags.Instance | BindingFlags.NonPublic);
            return Tree(root).OfType<VisualElement>().First(b => b is Button && Handles((Delegate)button.GetValue(b), handler)
                || b is SfButton && Handles((Delegate)sfButton.GetValue(b), handler));
        }

        static bool Handles(Delegate d, string handler)
        {
            // Matches on the method name alone, across every handler attached to the event; a null
            // delegate means no handler at all.
            return d != null && d.GetInvocationList().Any(h => h.Method.Name == handler);
        }

        static IEnumerable<Element> Tree(Element element)
        {
            yield return element;
            // Walks depth first, each parent before its children, and reaches only elements that
            // are in the logical tree.
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                foreach (var e in Tree(child))
                {
                    yield return e;
                }
            }
        }
    }
}
