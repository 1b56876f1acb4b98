using System;
using System.IO;
using System.Linq;
using GalralorServer;
using HeadlessPlatform;
using Melleno.Logic.Helpers;
using Melleno.Models.ViewModels;
using Microsoft.AspNetCore.Builder;
using Xamarin.Forms;
using Xunit;

namespace Melleno.Tests
{
    /// <summary>
    /// Runs the app as the start does: the stand-in platform, a fresh data folder (a new install),
    /// and the company-data server stand-in on 127.0.0.1, which the app reaches through
    /// MELLENO_API_URL.
    /// </summary>
    public abstract class AppHarness
    {
        static WebApplication _server;

        protected static Store Server => ServerApp.StoreOf(_server);

        protected AppHarness()
        {
            if (_server == null)
            {
                string address;
                (_server, address) = ServerApp.Start("http://127.0.0.1:0");
                Environment.SetEnvironmentVariable("MELLENO_API_URL", address + "/rest/v1/");
                Environment.SetEnvironmentVariable("MELLENO_ZOOM_URL", address + "/");
            }
            var dataDir = Path.Combine(Path.GetTempPath(), "melleno-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("MELLENO_DATA_DIR", dataDir);
            Host.Init();
            if (Application.Current != null)
            {
                // The work an earlier test's app left running (delayed loads posting to the main
                // thread) ends before this test begins, as it would with that app's process.
                Host.Pump(() => false, 1500);
            }
            Host.Alerts.Clear();
            App.CurrentUser = new CurrentUserModel();
            // A new process starts with no question asked.
            typeof(ShowAlert).GetProperty(nameof(ShowAlert.Answer)).SetValue(null, true);
        }

        /// <summary>A new start of the app on the same data folder: a process would begin here.</summary>
        protected static App Start()
        {
            App.CurrentUser = new CurrentUserModel();
            var app = new App();
            app.SendStart();
            Host.Pump(() => !(Host.CurrentPage is Pages.MainPage), 20000);
            // The apps of earlier starts end here, as their processes would: MessagingCenter holds
            // their pages weakly, so once collected they no longer answer this app's messages.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            return app;
        }

        protected static T Shown<T>(int timeoutMs = 20000) where T : Page
        {
            Assert.True(Host.Pump(() => Host.CurrentPage is T, timeoutMs), "Shown: " + Describe());
            return (T)Host.CurrentPage;
        }

        protected static string Describe()
        {
            return Host.CurrentPage == null ? "nothing" : Host.Describe(Host.CurrentPage);
        }

        protected static void WaitFor(Func<bool> condition, int timeoutMs = 20000)
        {
            Assert.True(Host.Pump(condition, timeoutMs), "Shown: " + Describe());
        }

        protected static string AlertShown(int timeoutMs = 20000)
        {
            WaitFor(() => Host.Alerts.Count > 0, timeoutMs);
            return Host.Alerts[0].Title + " | " + Host.Alerts[0].Message;
        }

        protected static void Click(VisualElement button)
        {
            ((IButtonController)button).SendClicked();
            Host.Pump();
        }

        /// <summary>Taps an element through its first tap recognizer, as a finger would.</summary>
        protected static void Tap(View view)
        {
            var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().First();
            tap.SendTapped(view);
            Host.Pump();
        }

        protected static T Named<T>(Element element, string name) where T : class
        {
            var found = element.FindByName<T>(name);
            Assert.True(found != null, name + " not found");
            return found;
        }
    }
}
