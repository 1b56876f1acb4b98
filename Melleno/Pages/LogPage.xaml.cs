/*
 * Shows the logger's entries as a bindable list scrolled to its end, and lets the user share them.
 * Share joins the entries, copies them to the clipboard, writes them to a cache file, attaches
 * that file to an email and opens the mail composer.
 */
using Melleno.Logic.Helpers;
using System;
using System.Diagnostics;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogPage : ContentPage
    {
        private DependencyContainer _dependencyContainer;
        bool pageLoaded = false;

        public LogPage(DependencyContainer dependencyContainer)
        {
            _dependencyContainer = dependencyContainer;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // OnAppearing runs each time the page comes back into view, so this flag limits
            // binding and scrolling to the first appearance.
            if (pageLoaded) return;
            pageLoaded = true;

            BindableLayout.SetItemsSource(listView, _dependencyContainer.LoggerClass.GetLogList());

            // The scroll is not awaited; false jumps straight to ListEnd without animation.
            LogScrollView.ScrollToAsync(ListEnd, ScrollToPosition.MakeVisible, false);
        }

        async void Share(object sender, EventArgs e)
        {
            var message = new EmailMessage()
            {
                To = new System.Collections.Generic.List<string> { "support@company.example" },
                Subject = "Cégtár app logs",
                Body = $"Csatolva a logok. Egyéb információk:"
            };

            try
            {
                string fileName = "melleno_logs.txt";
                string file = Path.Combine(FileSystem.CacheDirectory, fileName);
                string logs = "";
                // Entries are joined with nothing between them.
                foreach (var l in _dependencyContainer.LoggerClass.GetLogList())
                {
                    logs += l;
                }
                await Clipboard.SetTextAsync(logs);
                File.WriteAllText(file, logs);
                message.Attachments.Add(new EmailAttachment(file));
            }
            catch (Exception ex)
            {
                // After a failure the email is still composed, without the attachment if the
                // failure came before it was added.
                await ShowAlert.DisplayAlert("", "Error creating log file: " + ex.StackTrace, "OK", false);
            }

            await Email.ComposeAsync(message);
        }

    }
}
