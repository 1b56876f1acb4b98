/*
 * Loads up to 500 marketing and technical-info messages through the client held by the
 * DependencyContainer and shows them in a Syncfusion list; tapping an item opens its detail page.
 * The constructor starts loading without awaiting it. The request runs on a background task, and
 * every control change is sent back with Device.BeginInvokeOnMainThread. The header switches
 * between a default layout and a search layout, and a completed search passes its text to
 * SearchCompany.QuickSearch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationListPage : ContentPage
    {
        private ObservableCollection<NotificationListModel> itemSource;
        private DependencyContainer _dependencyContainer;

        /// <summary>
        /// The container is stored before GetMessage runs because the background task reads it.
        /// InitializeComponent also runs first, so the named controls exist when the callbacks use
        /// them.
        /// </summary>
        public NotificationListPage(DependencyContainer dependencyContainer)
        {
            Analytics.SetCurrentScreen("Értesítések");
            Analytics.LogEvent("PageLoaded");

            _dependencyContainer = dependencyContainer;
            InitializeComponent();
            GetMessage();
        }

        private async void GetMessage()
        {
            await Task.Factory.StartNew(async () =>
            {
                var apiResult = await _dependencyContainer.Client.GetMessages(new MessagesRequest
                {
                    maxcount = 500,
                    type = new List<MessageType>{ MessageType.marketing, MessageType.techinfo},
                    version = Constants.AppVersionInt
                });

                // A null result, an unsuccessful call and a null Response are all handled as an
                // error.
                if (apiResult != null && apiResult.WasSuccessful && apiResult.Response != null)
                {
                    var items = new List<NotificationListModel>();
                    foreach (var result in apiResult.Response)
                    {
                        // Each message becomes a list model with its id, title and description,
                        // and the last argument set to false.
                        items.Add(new NotificationListModel(result.Id, result.title, result.desc, false));
                    }

                    // An empty response counts as a success but shows the empty label in place of
                    // the list.
                    if (apiResult.Response.Count() > 0)
                    {
                        // The list gets the freshly built List, not an observable collection, so
                        // later changes to it would not refresh the view.
                        Device.BeginInvokeOnMainThread(() => listView.ItemsSource = items);
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            listView.IsVisible = false;
                            EmptyListLabel.IsVisible = true;
                        });
                    }
                }
                else
                {
                    _dependencyContainer.LoggerClass.LogInfo($"GetMessages error ");
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        listView.IsVisible = false;
                        EmptyListLabel.IsVisible = true;
                    });
                }

                // Runs after either branch, so the spinner stops and the content appears whether
                // loading succeeded or not.
                Device.BeginInvokeOnMainThread(() =>
                {
                    ActivityIndicator.IsRunning = false;
                    ActivityIndicator.IsVisible = false;
                    MainContent.IsVisible = true;
                    // Fades the content to full opacity over 250 milliseconds.
                    MainContent.FadeTo(1, 250);
                });
            });
        }


        private void SearchButtonClicked(object sender, System.EventArgs e)
        {
            this.DefaultHeaderLayout.IsVisible = false;
            this.SearchLayout.IsVisible = true;
            this.SearchEntry.Focus();
        }

        /// <summary>
        /// Only swaps the layouts back and leaves the search text as it is.
        /// </summary>
        private void Cancel(object sender, System.EventArgs e)
        {
            this.SearchLayout.IsVisible = false;
            this.DefaultHeaderLayout.IsVisible = true;
        }

        private async void SearchEntry_OnCompleted(object sender, System.EventArgs e)
        {
            await SearchCompany.QuickSearch(_dependencyContainer, this.Navigation, this, SearchEntry.Text);
        }

        private async void listView_OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // If the tapped item is not a NotificationListModel, the cast gives null and null is
            // passed on.
            await Navigation.PushAsync(new NotificationPage(_dependencyContainer, e.ItemData as NotificationListModel));
        }
    }
}
