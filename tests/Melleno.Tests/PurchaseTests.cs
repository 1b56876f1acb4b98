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

        // ---- helpers ----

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

        /// <summary>A first start: the tutorial is closed, then "continue without login".</summary>
        static MainSearchPage OpenSearch()
        {
            Start();
            Shown<TutorialPage>().SendBackButtonPressed();
            Host.Pump();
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
