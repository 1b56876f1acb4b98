/*
 * Registration runs in two steps. RegisterUser checks the fields, the e-mail format and that both
 * passwords match on the UI thread, then calls PurchaseNewRegistration on a background task. On
 * success it swaps RegisterStartLayout for SetOtpPasswordLayout. SendClicked posts the same e-mail
 * and the one-time password. Once the success alert has been answered, it logs in with the e-mail
 * and password from the first step and goes on to the target page. Each busy indicator also blocks
 * a second tap while its call is running, and every UI change from a background task goes through
 * BeginInvokeOnMainThread.
 */
using System;
using System.Threading.Tasks;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    /// <summary>
    /// Light registration with e-mail and password: the server sends a one-time password to the
    /// address, and entering it finishes the registration and logs the light user in.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationLight : ContentPage
    {
        private DependencyContainer _dependencyContainer;
        /// <summary>
        /// The page opened after a successful login, passed on to CheckForInAppLoginStatus.
        /// </summary>
        private Page _targetPage;

        public RegistrationLight(DependencyContainer dependencyContainer, Page targetPage)
        {
            InitializeComponent();
            _dependencyContainer = dependencyContainer;
            _targetPage = targetPage;
        }

        private async void RegisterUser(object sender, EventArgs e)
        {
            // A running indicator means a request is already in flight, so a repeated tap is
            // ignored.
            if (RegisterBusyIndicator.IsRunning) return;
            // Only null or empty text fails here; text made only of spaces passes this check.
            if (RegistrationEmailEntry.Text == null || RegistrationPasswordEntry.Text == null || RegistrationPasswordEntry2.Text == null || RegistrationEmailEntry.Text.Equals("") || RegistrationPasswordEntry.Text.Equals("") || RegistrationPasswordEntry2.Text.Equals(""))
            {
                await ShowAlert.DisplayAlert(AppResources.RegistrationFailed, AppResources.PleaseFillInEmailAndPassword, "OK");
                return;
            }
            if (!EmailValidator.IsValidEmail(RegistrationEmailEntry.Text))
            {
                await ShowAlert.DisplayAlert(AppResources.EmailFormatError, AppResources.PleaseCheckThatYouHaveEnteredTheCorrectEmailAddress, "OK");
                return;
            }
            // The string != operator compares ordinally, so passwords that differ only in letter
            // case count as different.
            if (RegistrationPasswordEntry.Text != RegistrationPasswordEntry2.Text)
            {
                await ShowAlert.DisplayAlert(AppResources.RegistrationFailed, AppResources.ThePasswordsAreNotTheSame, "OK");
                return;
            }

            // The indicator is set before the task starts, so a tap that arrives while the task
            // runs returns at the guard above.
            RegisterBusyIndicator.IsRunning = true;
            // The task is not awaited and the handler returns at once; its own try/catch takes
            // every failure inside it.
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    var response = await _dependencyContainer.Client.PurchaseNewRegistration(new PurchaseNewRegistrationRequest { email = RegistrationEmailEntry.Text, password = RegistrationPasswordEntry.Text, type = (int)LoginType.InApp });
                    // The indicator is stopped before the response is checked, so it stops on both
                    // the success and the error path.
                    Device.BeginInvokeOnMainThread(() => RegisterBusyIndicator.IsRunning = false);
                    if (response.Response != null && response.Response.success)
                    {
                        // If the check fails, the start layout stays on screen and nothing else
                        // happens here.
                        if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, RegisterBusyIndicator)) return;
                        // The server has sent the one-time password to the address; it is asked
                        // for next.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            RegisterStartLayout.IsVisible = false;
                            SetOtpPasswordLayout.IsVisible = true;
                        });
                    }
                    else if (response.Response != null && response.Response.error != null)
                    {
                        // Only a response that carries error text shows an alert; a null Response,
                        // or one with neither success nor error, ends without any message.
                        Device.BeginInvokeOnMainThread(() => ShowAlert.DisplayAlert(AppResources.RegistrationFailed, response.Response.error, "OK"));
                    }
                }
                catch (Exception ex)
                {
                    // On an exception the indicator is stopped here, because the line that stops
                    // it after the call never ran.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        RegisterBusyIndicator.IsRunning = false;
                        ShowAlert.DisplayAlert(AppResources.RegistrationFailed, ex.Message, "OK");
                    });
                }
            });
        }

        private async void SendClicked(object sender, EventArgs e)
        {
            // Same re-entry guard as in RegisterUser, for the one-time password step.
            if (SendBusyIndicator.IsRunning) return;
            if (OtpPasswordEntry.Text == null || OtpPasswordEntry.Text.Equals(""))
            {
                await ShowAlert.DisplayAlert("", AppResources.PleaseFillInAllTheFields, "OK");
                return;
            }

            SendBusyIndicator.IsRunning = true;
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    // The e-mail still comes from the first step's entry, which keeps its text
                    // while the one-time password layout is shown.
                    var response = await _dependencyContainer.Client.PurchaseRegisterOtpPassword(new PurchaseRegisterOtpPasswordRequest
                    {
                        email = RegistrationEmailEntry.Text,
                        otp = OtpPasswordEntry.Text
                    });
                    Device.BeginInvokeOnMainThread(() => SendBusyIndicator.IsRunning = false);
                    if (response.Response != null && response.Response.success)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            ShowAlert.DisplayAlert("", AppResources.RegistrationSuccessful, "OK", true);
                            // The light login follows once the alert has been answered.
                            Task.Factory.StartNew(async () =>
                            {
                                while (ShowAlert.Answer == null) await Task.Delay(250);
                                // The loop above checks ShowAlert.Answer every 250 ms; the login
                                // steps then return to the UI thread.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    // The credentials are the ones typed in the first step, and
                                    // the type is InApp sent as an int.
                                    LoginHelper.SetInAppLoginStatus(RegistrationEmailEntry.Text, RegistrationPasswordEntry.Text, (int)LoginType.InApp);
                                    LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, _targetPage, true, this);
                                });
                            });
                        });
                    }
                    else if (response.Response != null && response.Response.error != null)
                    {
                        // As in the first step, a failure is shown only when the response carries
                        // error text.
                        Device.BeginInvokeOnMainThread(() => ShowAlert.DisplayAlert(AppResources.ErrorMessage, response.Response.error, "OK"));
                    }
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SendBusyIndicator.IsRunning = false;
                        // The exception message goes straight into the alert body.
                        ShowAlert.DisplayAlert(AppResources.ErrorMessage, ex.Message, "OK");
                    });
                }
            });
        }
    }
}
