using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using HeadlessPlatform;
using Melleno.Pages;
using Melleno.Resx;
using Xamarin.Forms;
using Xunit;

namespace Melleno.Tests
{
    public class PurchaseTests : AppHarness
    {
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
            Assert.Equal(0, App.CurrentUser.LightUserType);
        }

        [Fact]
        public void EmailRegistrationWithTheMailedOneTimePasswordSignsIn()
        {
            var email = NewEmail();
            var light = OpenLightLogin();
            TapOn(light, null, AppResources.RegistrationCapital);
            Named<Entry>(light, "RegistrationEmailEntry").Text = email;
            Named<Entry>(light, "RegistrationPasswordEntry").Text = "Uj12345";
            Named<Entry>(light, "RegistrationPasswordEntry2").Text = "Uj12345";
            ClickOn(light, "RegisterUser");

            WaitFor(() => Named<StackLayout>(light, "SetOtpPasswordLayout").IsVisible);
            Named<Entry>(light, "OtpPasswordEntry").Text = OtpMailedTo(email);
            ClickOn(light, "SendClicked");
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
            Assert.Equal(AppResources.LoginFailed + " | " + AppResources.WrongUsernameOrPassword, Answered());
            Named<Entry>(light, "EmailEntry").Text = "vasarlo";
            Named<Entry>(light, "PasswordEntry").Text = LightPassword;
            ClickOn(light, "LoginUser");
            Assert.Equal(AppResources.EmailFormatError + " | " + AppResources.PleaseCheckThatYouHaveEnteredTheCorrectEmailAddress, Answered());
            // The server's own refusal is shown.
            Named<Entry>(light, "EmailEntry").Text = LightEmail;
            Named<Entry>(light, "PasswordEntry").Text = "Rossz1";
            ClickOn(light, "LoginUser");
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
            Assert.Equal(" | " + AppResources.PleaseFillInAllTheFields, Answered());
            Named<Entry>(light, "OtpPasswordEntry").Text = "000000";
            ClickOn(light, "SendClicked");
            Assert.StartsWith(AppResources.ErrorMessage + " | ", Answered());

            Assert.Same(light, Host.CurrentPage);
            Assert.False(App.CurrentUser.IsLightLoggedIn);
        }

        [Fact]
        public void GoogleAndFacebookCancelledLeaveTheUserSignedOut()
        {
            var light = OpenLightLogin();
            ClickOn(light, "LoginWithGoogleClicked");
            Assert.Equal(AppResources.GoogleAuthentication + " | " + AppResources.LoginFailed, Answered());
            // The Facebook prompt closed without an account: the page stays as it was.
            ClickOn(light, "LoginWithFacebookClicked");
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
            Assert.Equal(AppResources.GetNewPassword + " | " + AppResources.AdkForNewPasswordConfirmationLight, Answered());

            WaitFor(() => Named<StackLayout>(ask, "SetNewPasswordLayout").IsVisible);
            Named<Entry>(ask, "OtpPasswordEntry").Text = OtpMailedTo(email);
            Named<Entry>(ask, "PasswordEntry").Text = "Uj54321";
            Named<Entry>(ask, "PasswordEntry2").Text = "Uj54321";
            ClickOn(ask, "SendClicked");

            Shown<MainSearchPage>();
            Assert.True(App.CurrentUser.IsLightLoggedIn);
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
            Assert.True(Named<StackLayout>(ask, "GetOtpLayout").IsVisible);

            var email = NewEmail();
            Server.AddLight(email, "Regi1234", 0, true);
            Named<Entry>(ask, "EmailEntry").Text = email;
            ClickOn(ask, "GetNewPasswordClicked");
            Answered();
            WaitFor(() => Named<StackLayout>(ask, "SetNewPasswordLayout").IsVisible);
            ClickOn(ask, "SendClicked");
            Assert.Equal(AppResources.GetNewPassword + " | " + AppResources.PleaseFillInAllTheFields, Answered());
            Named<Entry>(ask, "OtpPasswordEntry").Text = "000000";
            Named<Entry>(ask, "PasswordEntry").Text = "Uj54321";
            Named<Entry>(ask, "PasswordEntry2").Text = "Uj54322";
            ClickOn(ask, "SendClicked");
            Assert.Equal(AppResources.RegistrationFailed + " | " + AppResources.ThePasswordsAreNotTheSame, Answered());
            Named<Entry>(ask, "PasswordEntry2").Text = "Uj54321";
            ClickOn(ask, "SendClicked");
            Assert.StartsWith(AppResources.ErrorMessage + " | ", Answered());

            Assert.Same(ask, Host.CurrentPage);
            Assert.False(App.CurrentUser.IsLightLoggedIn);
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
            Assert.False(App.CurrentUser.IsLightLoggedIn);
            OpenPreviousPurchases(search);
            var again = Shown<LoginLightNotFirstLogin>();
            Assert.Equal(AppResources.LoginAs + " " + LightEmail, Named<Label>(again, "LoginAsButton").Text);
            ClickOn(again, "LoginAs");

            Shown<Melleno.Pages.Company.AvailableInAppProductsForUserPage>();
            Assert.True(App.CurrentUser.IsLightLoggedIn);
            Assert.Equal(0, App.CurrentUser.LightUserType);
        }

        // ---- helpers ----

        /// <summary>The open alert's title and message; then the alert is closed.</summary>
        static string Answered()
        {
            var text = AlertShown();
            Host.AnswerAlert(false);
            return text;
        }

        static void OpenPreviousPurchases(MainSearchPage search)
        {
            TapOn(search, "MenuButtonClicked");
            TapOn(search, "InAppPurchasesClicked");
        }

        static string NewEmail()
        {
            return "vevo" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@pelda.example";
        }

        /// <summary>The one-time password in the last "e-mail" the server sent to the address.</summary>
        static string OtpMailedTo(string email)
        {
            string mail;
            lock (Server.Mails)
            {
                mail = Server.Mails.Last(m => m.StartsWith("To: " + email + "\n"));
            }
            return Regex.Match(mail, @"\d{6}").Value;
        }

        /// <summary>
        /// A start of the app: the tutorial or the message shown first is closed, then "continue
        /// without login".
        /// </summary>
        static MainSearchPage OpenSearch()
        {
            Start();
            if (Host.CurrentPage is TutorialPage || Host.CurrentPage is MarketingMessagePage)
            {
                Host.CurrentPage.SendBackButtonPressed();
                Host.Pump();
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
            var button = Shown(root).OfType<VisualElement>().FirstOrDefault(e => e is IButtonController && Runs(e, "Clicked", handler));
            Assert.True(button != null, handler + " not shown: " + Describe());
            Click(button);
        }

        /// <summary>
        /// Taps the shown element whose tap recognizer runs the given handler (any, when none is
        /// given), and, when given, whose label text is the given one.
        /// </summary>
        static void TapOn(Element root, string handler, string text = null)
        {
            foreach (var view in Shown(root).OfType<View>().Where(v => text == null || (v as Label)?.Text == text))
            {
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

        static IEnumerable<Element> Shown(Element element)
        {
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
            for (var type = source.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                {
                    return field.GetValue(source) is Delegate d && d.GetInvocationList().Any(x => x.Method.Name == handler);
                }
            }
            return false;
        }
    }
}
