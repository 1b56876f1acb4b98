/*
 * Drives a two-step password reset screen. The first step sends the entered email to request a
 * one-time password; on success it hides the request layout and shows the layout for entering that
 * code and a new password. The second step sends the email, code and new password, then sets and
 * checks the in-app login status. Each request runs off the UI thread, and each step's busy
 * indicator both shows progress and blocks repeat taps. All UI changes from the background work go
 * through Device.BeginInvokeOnMainThread.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AskForNewPasswordLight : ContentPage
    {
        /// <summary>
        /// Supplies the API client for both requests and the logger used in the first step's error
        /// paths.
        /// </summary>
        private readonly DependencyContainer _dependencyContainer;
        /// <summary>
        /// Not used by this page itself; it is only handed to the login status check after a
        /// successful password change.
        /// </summary>
        private readonly Page _targetPage;
        public AskForNewPasswordLight(DependencyContainer dependencyContainer, Page targetPage)
        {
            // These analytics calls run on each construction, before the XAML is loaded.
            Analytics.SetCurrentScreen("Light új jelszó kérése");
            Analytics.LogEvent("PageLoaded");

            InitializeComponent();

            _dependencyContainer = dependencyContainer;
            _targetPage = targetPage;
        }

        private void Email_OnFocused(object sender, FocusEventArgs e)
        {
            // Focus highlight for the email field; the unfocus handler below puts the background
            // back to transparent.
            EmailInputLayout.ContainerBackgroundColor =
                (Color) Application.Current.Resources["HeaderBackgroundColor"];
        }

        private void Email_UnFocused(object sender, FocusEventArgs e)
        {
            EmailInputLayout.ContainerBackgroundColor = Color.Transparent;
        }



        /// <summary>
        /// First step: validates the email, requests a one-time password, and on success switches
        /// the page to the second step's layout.
        /// </summary>
        private async void GetNewPasswordClicked(object sender, EventArgs e)
        {
            // The running indicator doubles as an in-flight flag, so taps during a pending request
            // are ignored.
            if (OtpBusyIndicator.IsRunning)
            {
                //Spamming the button.
                return;
            }

            // Null and empty text are rejected before the validator runs, so it only ever sees
            // non-empty input.
            if (EmailEntry.Text == null || EmailEntry.Text.Equals("") || !EmailValidator.IsValidEmail(EmailEntry.Text))
            {
                await ShowAlert.DisplayAlert(AppResources.EmailFormatError,
                    AppResources.PleaseCheckThatYouHaveEnteredTheCorrectEmailAddress, "OK");
                return;
            }

            // Set before the background work starts, so the guard above already holds for the next
            // tap.
            OtpBusyIndicator.IsRunning = true;

            // Because the lambda is async, StartNew returns a task of a task; this await ends once
            // the lambda reaches its first await, not when the request finishes.
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    var response = await _dependencyContainer.Client.PurchaseOneTimePassword(
                        new PurchaseOneTimePasswordRequest
                        {
                            email = EmailEntry.Text
                        });

                    // Success needs all three: HTTP 200, a parsed body, and its success flag;
                    // anything else falls to the error branch.
                    if (response.HttpStatusCode == HttpStatusCode.OK && response.Response != null && response.Response.success)
                    {
                        // The indicator is handed to the checker; on a false result this method
                        // returns without stopping it itself.
                        if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, OtpBusyIndicator))
                        {
                            return;
                        }

                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            try
                            {
                                OtpBusyIndicator.IsRunning = false;
                                // The alert is awaited, so the layouts switch only after the user
                                // dismisses it.
                                await ShowAlert.DisplayAlert(AppResources.GetNewPassword, AppResources.AdkForNewPasswordConfirmationLight, "OK");

                                GetOtpLayout.IsVisible = false;
                                SetNewPasswordLayout.IsVisible = true;
                            }
                            catch (Exception ex)
                            {
                                _dependencyContainer.LoggerClass.LogError(ex.Message, "GetNewPasswordClicked", "C:\\DEV\\Xamarin\\Melleno\\Melleno\\Melleno\\Pages\\AskForNewPasswordLight.xaml.cs", 80);
                            }
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                OtpBusyIndicator.IsRunning = false;
                                // Used when the body is missing or carries no error text, for
                                // example on a non-200 status with no parsed response.
                                var error = "api error";
                                if (response.Response != null && response.Response.error != null)
                                {
                                    error = response.Response.error;
                                }

                                ShowAlert.DisplayAlert(AppResources.GetNewPassword, error, "OK");
                            }
                            catch (Exception ex)
                            {
                                _dependencyContainer.LoggerClass.LogError(ex.Message, "GetNewPasswordClicked", "C:\\DEV\\Xamarin\\Melleno\\Melleno\\Melleno\\Pages\\AskForNewPasswordLight.xaml.cs", 104);
                            }
                        });
                    }
                }
                catch (Exception exception)
                {
                    // Covers failures of the request itself; the indicator is stopped on the main
                    // thread so the button works again.
                    _dependencyContainer.LoggerClass.LogError(exception.Message, "GetNewPasswordClicked", "C:\\DEV\\Xamarin\\Melleno\\Melleno\\Melleno\\Pages\\AskForNewPasswordLight.xaml.cs", 113);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        OtpBusyIndicator.IsRunning = false;
                        ShowAlert.DisplayAlert(AppResources.ErrorMessage, exception.Message, "OK");
                    });
                }
            });

        }

        private async void BackButtonClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// The password, repeat password and one-time password fields use the same focus highlight
        /// as the email field.
        /// </summary>
        private void Password_OnFocused(object sender, FocusEventArgs e)
        {
            PasswordInputLayout.ContainerBackgroundColor =
                (Color)Application.Current.Resources["HeaderBackgroundColor"];
        }

        private void Password_UnFocused(object sender, FocusEventArgs e)
        {
            PasswordInputLayout.ContainerBackgroundColor = Color.Transparent;
        }

        private void Password2_OnFocused(object sender, FocusEventArgs e)
        {
            PasswordInputLayout2.ContainerBackgroundColor =
                (Color)Application.Current.Resources["HeaderBackgroundColor"];
        }

        private void Password2_UnFocused(object sender, FocusEventArgs e)
        {
            PasswordInputLayout2.ContainerBackgroundColor = Color.Transparent;
        }

        private void OtpPassword_OnFocused(object sender, FocusEventArgs e)
        {
            OtpPasswordInputLayout.ContainerBackgroundColor =
                (Color)Application.Current.Resources["HeaderBackgroundColor"];
        }

        private void OtpPassword_UnFocused(object sender, FocusEventArgs e)
        {
            OtpPasswordInputLayout.ContainerBackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// Second step: sends the one-time password and new password, then sets and checks the
        /// login status.
        /// </summary>
        private async void SendClicked(object sender, EventArgs e)
        {
            if (SendBusyIndicator.IsRunning)
            {
                //Spamming the button.
                return;
            }

            // All three fields must be non-null and non-empty; the email is not checked again
            // here.
            if (OtpPasswordEntry.Text == null || PasswordEntry.Text == null || PasswordEntry2.Text == null ||
                OtpPasswordEntry.Text.Equals("") || PasswordEntry.Text.Equals("") || PasswordEntry2.Text.Equals(""))
            {
                await ShowAlert.DisplayAlert(AppResources.GetNewPassword, AppResources.PleaseFillInAllTheFields,
                    "OK");
                return;
            }

            // Plain string comparison, so case and whitespace differences count as a mismatch.
            if (PasswordEntry.Text != PasswordEntry2.Text)
            {
                await ShowAlert.DisplayAlert(AppResources.RegistrationFailed, AppResources.ThePasswordsAreNotTheSame, "OK");
                return;
            }

            SendBusyIndicator.IsRunning = true;

            // Not awaited: the handler returns at once while the request runs in the background.
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    // The email is read from the first step's field, so it is the address the code
                    // was requested for unless the user has changed it since.
                    var result = await _dependencyContainer.Client.PurchaseChangePassword(new PurchaseChangePasswordRequest
                    {
                        email = EmailEntry.Text,
                        otp = OtpPasswordEntry.Text,
                        newpassword = PasswordEntry.Text
                    });

                    // The indicator is stopped before the result is examined, so it stops whatever
                    // the outcome.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SendBusyIndicator.IsRunning = false;
                    });

                    if (result.Response != null && result.Response.success)
                    {
                        if (!ValidResponseChecker.Check(result.Response.valid, result.Response.text, SendBusyIndicator))
                        {
                            return;
                        }

                        // The login status is set from the entered email and new password before
                        // the check runs with the target page from the constructor.
                        LoginHelper.SetInAppLoginStatus(EmailEntry.Text, PasswordEntry.Text, (int)LoginType.InApp);
                        LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, _targetPage, true, this);
                    }
                    else
                    {
                        // When the response is missing or has no error text, no message is shown;
                        // only the indicator stops.
                        if (result.Response != null && result.Response.error != null)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                ShowAlert.DisplayAlert(AppResources.ErrorMessage, result.Response.error,
                                    "OK");
                            });
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Stops the indicator and shows the exception message; unlike the first step,
                    // nothing is logged here.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SendBusyIndicator.IsRunning = false;
                        ShowAlert.DisplayAlert(AppResources.ErrorMessage, exception.Message, "OK");
                    });
                }
            });
        }
    }
}
