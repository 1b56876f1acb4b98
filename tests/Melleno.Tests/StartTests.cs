/*
 * Drives one app through four successive starts and checks the page each one shows, so the order
 * matters: state left by one start decides the next page.
 */
using HeadlessPlatform;
using Melleno.Pages;
using Melleno.Models.SharedPreferences;
using Xamarin.Forms;
using Xunit;

namespace Melleno.Tests
{
    public class StartTests : AppHarness
    {
        [Fact]
        public void TutorialFirstThenMessageThenSignInAndRememberedUserGoesToSearch()
        {
            Start();
            Shown<TutorialPage>();

            // The next start shows the unread newsletter, then marks it read.
            Start();
            Shown<MarketingMessagePage>();
            var readMessages = System.IO.Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "ReadMessages.json");
            // Waits for the read record on disk, since the next start must find the message read
            // before it moves on to sign-in.
            WaitFor(() => System.IO.File.Exists(readMessages) && System.IO.File.ReadAllText(readMessages).Contains("1"));

            Start();
            Shown<LoginPage>();
            Assert.False(App.CurrentUser.IsLoggedIn);

            SharedPreferences.RememberMe = true;
            SharedPreferences.LastUsedUserName = "teszt.elek";
            // As an earlier version stored it: in the plain preferences.
            Xamarin.Essentials.Preferences.Set("LastUsedPassword", "Teszt1234");
            // The remembered name and the password in its older place should log in a non-premium
            // user.
            Start();
            Shown<MainSearchPage>();
            Assert.True(App.CurrentUser.IsLoggedIn);
            Assert.False(App.CurrentUser.IsPremium);
        }
    }
}
