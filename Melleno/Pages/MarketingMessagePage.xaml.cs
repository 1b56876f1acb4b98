/*
 * Shows one marketing message as HTML in a web view and handles how the user leaves it. The
 * constructor logs analytics and sets the action button text from the message type. On first
 * appearance the page fetches the message body in the background, shows it, and records it as
 * read. It also enables NextButton one second later. CloseWindow and BackButtonClicked share one
 * leave flow: set the static ReturnedFromMarketingPage flag, store an opt-out if chosen, then
 * navigate by message type. For gct messages, closing sends an accept while going back sends a
 * logout request.
 */
namespace Melleno.Pages
{
    using Melleno.Logic.Helpers;
    using Melleno.Models.ApiModels;
    using Melleno.Resx;
    using Logic.Firebase;
    using System;
    using System.Net;
    using System.Threading.Tasks;
    using Xamarin.Forms;
    using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarketingMessagePage : ContentPage
    {
        #region Fields

        private DependencyContainer _dependencyContainer;
        MessagesResponse _message;
        /// <summary>
        /// Set only by the checkbox handler and read when the user leaves the page, where true
        /// stores the message id as opted out.
        /// </summary>
        private bool DoNotShowAgain;
        /// <summary>
        /// Makes OnAppearing do its work once, so returning to this page does not fetch the message
        /// again.
        /// </summary>
        private bool pageLoaded;

        #endregion Fields

        #region Constructors

        public MarketingMessagePage(DependencyContainer dependencyContainer, MessagesResponse message)
        {
            Melleno.Logic.Firebase.Analytics.SetCurrentScreen("Marketing üzenet");
            Melleno.Logic.Firebase.Analytics.LogEvent("PageLoaded");
            InitializeComponent();
            // The static flag is false while a message page is open and is set true again by
            // either leave handler.
            ReturnedFromMarketingPage = false;
            _message = message;
            _dependencyContainer = dependencyContainer;
            
            // Other message types keep the button text set in XAML.
            if (message.Type == MessageType.gct)
            {
                MarketingButton.Text = AppResources.AcceptCapital;
            }
            else if (message.Type == MessageType.complist || message.Type == MessageType.perslist)
            {
                MarketingButton.Text = AppResources.NextCapital;
            }
            
        }


        #endregion Constructors
        
        #region Methods

        protected override void OnAppearing()
        {
            if (pageLoaded) return;
            pageLoaded = true;
            GetMessage(_message.Id);
            // NextButton is enabled one second after the first appearance.
            Task.Factory.StartNew(async () =>
            {
                await Task.Delay(1000);
                Device.BeginInvokeOnMainThread(() =>
                {
                    NextButton.IsEnabled = true;
                });
            });
        }

        private void GetMessage(int messageId)
        {
            // The fetch runs off the UI thread, and the web view and checkbox are only changed
            // through BeginInvokeOnMainThread.
            Task.Factory.StartNew(async () =>
            {
                ApiResponse<string> response = await _dependencyContainer.Client.GetMessage(messageId);
                // On a failed or empty response the web view gets no source and the error is only
                // logged.
                if (response != null && response.WasSuccessful && response.Response != null)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HtmlWebViewSource htmlSource = new HtmlWebViewSource();
                        string decodedHtml = WebUtility.HtmlDecode(response.Response) ;
                        // The raw response string is assigned to the web view.
                        htmlSource.Html = response.Response;
                        webView.Source = htmlSource;
                        // The opt-out checkbox is shown only for opt_out messages, so for any
                        // other message DoNotShowAgain keeps its default false.
                        if (_message.show == Show.opt_out) { DoNotShowAgainCheckBox.IsVisible = true; }
                        // Animates the web view's opacity to 1 over 250 ms.
                        webView.FadeTo(1, 250);
                    });
                    // Runs on the background task, so the message can be marked read before the
                    // HTML is actually displayed.
                    MessageHistory.AddToReadMessages(messageId);
                }
                else
                {
                    _dependencyContainer.LoggerClass.LogInfo("GetMessages error ");
                }
            });
        }


        protected override bool OnBackButtonPressed()
        {
            // The hardware back button uses the same flow as the on-screen back button, and
            // returning true stops the default pop.
            BackButtonClicked(this, EventArgs.Empty);
            return true;
        }

        async void CloseWindow(object sender, EventArgs e)
        {
            ReturnedFromMarketingPage = true;
            // The running busy indicator also acts as a re-entry guard: a second tap returns
            // early, and the indicator is never stopped here.
            if (CloseBusyIndicator.IsRunning)
            {
                return;
            }
            CloseBusyIndicator.IsRunning = true;
            if (DoNotShowAgain)
            {
                MessageHistory.AddToOptOutMessages(_message.Id);
            }
            if (_message.Type == MessageType.newsletter)
            {
                if (App.CurrentUser.IsLoggedIn)
                {
                    // Inserting the target page below this one and then popping replaces the
                    // message page, so going back cannot return to it.
                    Navigation.InsertPageBefore(new MainSearchPage(_dependencyContainer), this);
                    await Navigation.PopAsync();
                }
                else
                {
                    Navigation.InsertPageBefore(new LoginPage(_dependencyContainer), this);
                    await Navigation.PopAsync();
                }
            }
            else
            {
                // Non-newsletter messages return to the previous page before any follow-up request
                // is sent.
                await Navigation.PopAsync();
                if (_message.Type == MessageType.gct)
                {
                    await Task.Factory.StartNew(async () =>
                    {
                        await _dependencyContainer.Client.AcceptMessage(_message.Id);
                        // After the accept call, tells subscribers to "UserAndRights" that the
                        // message was accepted, with LoginPage.myLoginPage as the sender.
                        MessagingCenter.Send(LoginPage.myLoginPage, "UserAndRights", "accepted"); 
                    });
                    
                }
                
            }

        }

        void DoNotShowAgainClicked(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            // A null check state counts as false.
            DoNotShowAgain = e.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Same as CloseWindow, except that a gct message sends "Logout" instead of accepting.
        /// </summary>
        async void BackButtonClicked(System.Object sender, System.EventArgs e)
        {
            ReturnedFromMarketingPage = true;
            if (CloseBusyIndicator.IsRunning)
            {
                return;
            }
            CloseBusyIndicator.IsRunning = true;
            if (DoNotShowAgain)
            {
                MessageHistory.AddToOptOutMessages(_message.Id);
            }
            if (_message.Type == MessageType.newsletter)
            {
                if (App.CurrentUser.IsLoggedIn)
                {
                    Navigation.InsertPageBefore(new MainSearchPage(_dependencyContainer), this);
                    await Navigation.PopAsync();
                }
                else
                {
                    Navigation.InsertPageBefore(new LoginPage(_dependencyContainer), this);
                    await Navigation.PopAsync();
                }
            }
            else
            {
                await Navigation.PopAsync();
                if(_message.Type == MessageType.gct)
                {
                    await Task.Factory.StartNew(async () =>
                    {
                        MessagingCenter.Send(LoginPage.myLoginPage, "Logout", "");
                    });
                }
            }
        }


        #endregion Methods

        #region Properties
        /// <summary>
        /// Static, so the value is shared by all instances and stays after the page is gone; it
        /// starts as true.
        /// </summary>
        public static bool ReturnedFromMarketingPage = true;
        #endregion
    }
}
