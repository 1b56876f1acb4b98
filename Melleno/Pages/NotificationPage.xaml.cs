/*
 * Shows one notification's HTML content in a web view and offers a header search bar for a company
 * quick search. The constructor stores the dependency container and the notification model. The
 * first OnAppearing starts GetMessage, which fetches the message off the UI thread, hands the HTML
 * to the web view on the main thread and records the message as read.
 */
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models.ViewModels;
using Melleno.Resx;
using System;
using System.Threading.Tasks;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationPage : ContentPage
    {
        DependencyContainer _dependencyContainer; 

        NotificationListModel _notificationModel;

        public NotificationPage(DependencyContainer dependencyContainer, NotificationListModel notificationModel)
        {
            Analytics.SetCurrentScreen("Értesítés");
            Analytics.LogEvent("PageLoaded");

            _dependencyContainer = dependencyContainer;
            _notificationModel = notificationModel;

            InitializeComponent();
        }

        /// <summary>
        /// Guards against refetching when OnAppearing fires again, such as on returning from a
        /// pushed search page.
        /// </summary>
        bool pageLoaded = false;
        protected override void OnAppearing()
        {
            if (pageLoaded)
                return;

            pageLoaded = true;

            GetMessage(_notificationModel.Id);
        }

        void GetMessage(int messageId)
        {
            // GetMessage returns at once; the fetch runs on a background task, so any change to
            // controls must go through the main thread.
            Task.Factory.StartNew(async () =>
            {
                var messagesResponse = await _dependencyContainer.Client.GetMessage(messageId);

                // Only a successful, non-null response is shown and marked read; anything else is
                // just logged, leaving the web view unchanged.
                if (messagesResponse != null && messagesResponse.WasSuccessful && messagesResponse.Response != null)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        webView.Source = new HtmlWebViewSource { Html = messagesResponse.Response };
                        // Fades the web view to full opacity over 750 milliseconds.
                        webView.FadeTo(1, 750);
                    });

                    // Runs on the background task right after queuing the UI update, without
                    // waiting for it.
                    MessageHistory.AddToReadMessages(messageId);
                }
                else
                    _dependencyContainer.LoggerClass.LogInfo("GetMessages error ");
            });
        }

        void SearchButtonClicked(object sender, EventArgs e)
        {
            // Swaps the default header for the search layout and focuses the entry so typing can
            // start immediately.
            DefaultHeaderLayout.IsVisible = false;
            SearchLayout.IsVisible = true;

            SearchEntry.Focus();
        }

        void Cancel(object sender, EventArgs e)
        {
            SearchLayout.IsVisible = false;
            DefaultHeaderLayout.IsVisible = true;
        }

        async void SearchEntry_OnCompleted(object sender, EventArgs e)
        {
            // Searches with whatever text the entry holds when the user completes it.
            await SearchCompany.QuickSearch(_dependencyContainer, this.Navigation, this, SearchEntry.Text, false);
        }
    }
}
