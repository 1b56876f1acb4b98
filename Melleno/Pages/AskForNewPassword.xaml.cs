/*
 * Lets the user request a password reset by email. A valid address is sent as a lost-password
 * request through the client held by the injected dependency container. The outcome is shown in an
 * alert on the UI thread: a confirmation on HTTP 200, otherwise the server's error text.
 * Exceptions are logged through the container's logger, and the focus handlers tint the email
 * field while it is active.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AskForNewPassword : ContentPage
    {
        /// <summary>
        /// Set once in the constructor; supplies the API client and the logger used by the click
        /// handler.
        /// </summary>
        private Logic.Helpers.DependencyContainer _dependencyContainer;
        public AskForNewPassword(Logic.Helpers.DependencyContainer dependencyContainer)
        {
            Logic.Firebase.Analytics.SetCurrentScreen("Új jelszó kérése");
            Logic.Firebase.Analytics.LogEvent("PageLoaded");
            InitializeComponent();
            _dependencyContainer = dependencyContainer;
        }

        private void Email_OnFocused(object sender, FocusEventArgs e)
        {
            EmailInputLayout.ContainerBackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"];
        }

        private void Email_UnFocused(object sender, FocusEventArgs e)
        {
            EmailInputLayout.ContainerBackgroundColor = Color.Transparent;          
        }
        
        private async void GetNewPasswordClicked(object sender, EventArgs e)
        {
            // An invalid address shows a format alert and sends no request.
            if (EmailValidator.IsValidEmail(EmailEntry.Text))
            {
                // StartNew with an async lambda yields a nested task, so this await finishes when
                // the lambda first yields, not when the request and alert complete.
                await Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        var response = await _dependencyContainer.Client.LostPassword(new LostPasswordRequest()
                                       {email = EmailEntry.Text});
                        if (response.HttpStatusCode == HttpStatusCode.OK)
                        {
                            // The request runs off the UI thread, so alerts are marshalled back to
                            // the main thread before touching the page.
                            Device.BeginInvokeOnMainThread(async () =>
                                {
                                    try                                        
                                    {
                                        await ShowAlert.DisplayAlert(Resx.AppResources.GetNewPassword
                                                                    ,Resx.AppResources.AdkForNewPasswordConfirmation
                                                                    ,"OK");
                                    }
                                    catch (Exception ex)
                                    {
                                        _dependencyContainer.LoggerClass.LogError(ex.Message);
                                    }
                                });
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(() =>
                                {
                                    try                                        
                                    {
                                        // When the response carries no body, no alert is shown at
                                        // all.
                                        if (response.Response!=default)
                                        {
                                            string eMesage="api error";
                                            // Falls back to the fixed "api error" text when the
                                            // body has no error field, e.g. a 400 reply with an
                                            // empty error shows "api error".
                                            if (response.Response!=default && response.Response.error!=default) eMesage=response.Response.error;
                                            // Not awaited, so the callback returns as soon as the
                                            // alert is requested.
                                            ShowAlert.DisplayAlert(Resx.AppResources.GetNewPassword,eMesage,"OK");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        _dependencyContainer.LoggerClass.LogError(ex.Message);
                                    }
                                });
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError(ex.Message);
                    }
                });
            }
            else
            {
                await ShowAlert.DisplayAlert(Resx.AppResources.EmailFormatError
                    ,Resx.AppResources.PleaseCheckThatYouHaveEnteredTheCorrectEmailAddress
                    ,"OK");
            }
        }

        private async void BackButtonClicked(object sender, EventArgs e)
        {
            // Returns to the page that pushed this one onto the navigation stack.
            await Navigation.PopAsync();
        }
    }
}
