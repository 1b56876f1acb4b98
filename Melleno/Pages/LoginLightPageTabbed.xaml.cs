/*
 * Drives a tabbed page for signing in and registering, by email and password or with a Google
 * account, plus confirming an email registration with a one-time code. Each server call runs
 * inside an async lambda started with Task.Factory.StartNew, and all control changes from it go
 * back through Device.BeginInvokeOnMainThread. The busy indicators serve as shared flags: while
 * one runs, the other handlers refuse to start. A successful login or confirmed registration
 * stores credentials through LoginHelper.SetInAppLoginStatus and then calls
 * LoginHelper.CheckForInAppLoginStatus with the navigation and target page. RegisterUser must
 * succeed before SendClicked, because it reveals the code layout and SendClicked reuses the
 * registration email and password fields.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models;
using Melleno.Models.ApiModels;
using Melleno.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginLightPageTabbed : ContentPage
    {
        /// <summary>
        /// Supplies the Client used for every request here, and is passed on to each page this page
        /// creates.
        /// </summary>
        private DependencyContainer _dependencyContainer;
        /// <summary>
        /// Set to the most recently constructed instance, so each new page replaces the previous
        /// reference.
        /// </summary>
        public static LoginLightPageTabbed myLoginLightPage;
        /// <summary>
        /// The page handed to LoginHelper.CheckForInAppLoginStatus and to AskForNewPasswordLight,
        /// so the flow can continue there after sign-in.
        /// </summary>
        private Page _targetPage;
        /// <summary>
        /// Stays false until the first OnAppearing, so the login check there only runs when the
        /// page shows again after another page was on top.
        /// </summary>
        private bool pageLoaded;

        /// <summary>
        /// Logs the screen and event before the XAML is built. The logos load from embedded
        /// resources in the assembly that holds App, so these resource names must match the
        /// embedded file names exactly.
        /// </summary>
        public LoginLightPageTabbed(DependencyContainer dependencyContainer, Page targetPage)
        {
            Analytics.SetCurrentScreen("Light Bejelentkezés / Regisztráció");
            Analytics.LogEvent("PageLoaded");
            InitializeComponent();
            myLoginLightPage = this;
            _targetPage = targetPage;
            _dependencyContainer = dependencyContainer;
            GoogleLogo.Source = ImageSource.FromResource("Melleno.Images.google100.png", typeof(App).GetTypeInfo().Assembly);
            RegistrationGoogleLogo.Source = ImageSource.FromResource("Melleno.Images.google100.png", typeof(App).GetTypeInfo().Assembly);
            FacebookLogo.Source = ImageSource.FromResource("Melleno.Images.facebook100.png", typeof(App).GetTypeInfo().Assembly);
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
        }

        /// <summary>
        /// The first appearance only sets the flag. On later appearances, for example after
        /// returning from AskForNewPasswordLight, the parameterless CheckForInAppLoginStatus
        /// decides whether the user is now signed in, and if so this page pops itself without
        /// awaiting.
        /// </summary>
        protected override void OnAppearing()
        {
            if (pageLoaded)
                if (LoginHelper.CheckForInAppLoginStatus())
                    Navigation.PopAsync();
            pageLoaded = true;
        }

        /// <summary>
        /// Resets every tab title to normal and then bolds the tapped one, so only the current tab
        /// title is bold.
        /// </summary>
        void SfTabView_OnTabItemTapped(System.Object sender, Syncfusion.XForms.TabView.TabItemTappedEventArgs e)
        {
            foreach (var tabItem in tabView.Items)
                tabItem.TitleFontAttributes = FontAttributes.None;
            e.TabItem.TitleFontAttributes = FontAttributes.Bold;
        }

        /// <summary>
        /// Sends the hardware back button to the same handler as the on-screen one. Returning true
        /// stops the default pop, leaving all navigation to BackButtonClicked.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            BackButtonClicked(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Does nothing while any of the three operations runs. Setting RegisterBusyIndicator also
        /// blocks the other guarded handlers during the pop, and nothing here turns it off again.
        /// </summary>
        private async void BackButtonClicked(System.Object sender, EventArgs e)
        {
            if (LoginBusyIndicator.IsRunning ||
                RegisterBusyIndicator.IsRunning ||
                GoogleBusyIndicator.IsRunning
                ) return;
            RegisterBusyIndicator.IsRunning = true;
            // If a MainSearchPage is anywhere in the stack, only this page is popped. Otherwise a
            // new MainSearchPage is inserted directly below this page first, so popping lands on
            // it.
            if (Navigation.NavigationStack.Any(p => p is MainSearchPage))
                await Navigation.PopAsync();
            else
            {
                Navigation.InsertPageBefore(new MainSearchPage(_dependencyContainer), this);
                await Navigation.PopAsync(); 
            }
        }

        /// <summary>
        /// Checks in this order: fields filled, then email format, then the server request. Only
        /// the last step sets LoginBusyIndicator, which guards against repeated taps.
        /// </summary>
        private async void LoginUser(System.Object sender, EventArgs e)
        {
            if (LoginBusyIndicator.IsRunning ||
                RegisterBusyIndicator.IsRunning ||
                GoogleBusyIndicator.IsRunning) return;
            // Empty or missing fields get the same wrong-username-or-password alert as a rejected
            // login.
            if (EmailEntry.Text == null||PasswordEntry.Text==null||EmailEntry.Text.Equals("")||PasswordEntry.Text.Equals(""))
            {
                await ShowAlert.DisplayAlert(AppResources.LoginFailed, AppResources.WrongUsernameOrPassword, "OK");
            }
            else
            {
                if (!EmailValidator.IsValidEmail(EmailEntry.Text))
                {
                    await ShowAlert.DisplayAlert(AppResources.EmailFormatError,AppResources.PleaseCheckThatYouHaveEnteredTheCorrectEmailAddress , "OK");
                }
                else
                {
                    LoginBusyIndicator.IsRunning = true;
                    // The outer task is not awaited, so the handler returns at once and the
                    // indicator keeps blocking other actions until the response arrives.
                    Task.Factory.StartNew(async () =>
                    {
                        try
                        {
                            var response = await _dependencyContainer.Client.PurchaseLogin(new PurchaseLoginRequest { email = EmailEntry.Text, password = PasswordEntry.Text, type = (int)LoginType.InApp });
                            // The indicator is turned off as soon as any response arrives, before
                            // its content is checked.
                            Device.BeginInvokeOnMainThread(()=> LoginBusyIndicator.IsRunning = false);
                            if (response.Response != null && response.Response.success)
                            {
                                // ValidResponseChecker receives the indicator and the server's
                                // valid flag and text. A false result ends the flow here, before
                                // any credentials are stored.
                                if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, LoginBusyIndicator)) return;
                                // Credentials are stored before the status check, so
                                // CheckForInAppLoginStatus runs against the new login.
                                LoginHelper.SetInAppLoginStatus(EmailEntry.Text, PasswordEntry.Text, (int)LoginType.InApp);
                                await LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, _targetPage, true, this);
                            }
                            else
                            if (response.Response != null && response.Response.error != null)
                            {
                                Device.BeginInvokeOnMainThread(() => ShowAlert.DisplayAlert(AppResources.LoginFailed,response.Response.error,"OK"));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Covers request failures and any exception thrown in the success
                            // path; the indicator is reset here as well because the earlier reset
                            // may not have run.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                LoginBusyIndicator.IsRunning = false;
                                ShowAlert.DisplayAlert(AppResources.LoginFailed,ex.Message,"OK");
                            });
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Opens the password-reset page only when nothing is busy. Because this page stays on the
        /// stack, OnAppearing can close it on return if sign-in happened there.
        /// </summary>
        private void GetNewPasswordClicked(object sender, EventArgs e)
        {
            if (LoginBusyIndicator.IsRunning ||
                RegisterBusyIndicator.IsRunning ||
                GoogleBusyIndicator.IsRunning) return;
            Navigation.PushAsync(new AskForNewPasswordLight(_dependencyContainer, _targetPage));
        }

        /// <summary>
        /// Highlights the field while focused. The cast assumes the app resources hold a Color
        /// under HeaderBackgroundColor; otherwise the lookup or cast throws.
        /// </summary>
        private void Email_OnFocused(object sender, FocusEventArgs e)
        {
            UserNameInputLayout.ContainerBackgroundColor = (Color) Application.Current.Resources["HeaderBackgroundColor"];
        }

        /// <summary>
        /// Clears the highlight set on focus.
        /// </summary>
        private void Email_UnFocused(object sender, FocusEventArgs e)
        {
            UserNameInputLayout.ContainerBackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// Same highlight as the email field, using the same resource key.
        /// </summary>
        private void Password_OnFocused(object sender, FocusEventArgs e)
        {
            PasswordInputLayout.ContainerBackgroundColor = (Color) Application.Current.Resources["HeaderBackgroundColor"];
        }

        /// <summary>
        /// Clears the password highlight.
        /// </summary>
        private void Password_UnFocused(object sender, FocusEventArgs e)
        {
            PasswordInputLayout.ContainerBackgroundColor = Color.Transparent;
        }

        protected override void OnDisappearing()
        {
        }

        /// <summary>
        /// Starts without checking or setting any busy indicator, so it can overlap other actions.
        /// The Google sign-in is awaited on the calling thread, and the server login only runs if
        /// it left a current user.
        /// </summary>
        private async void LoginWithGoogleClicked(System.Object sender, EventArgs e)
        {
            try
            {
                await GoogleLogin.LoginGoogleAsync();
                if (GoogleLogin._googleService.CurrentUser != null)
                {
                    Task.Factory.StartNew(async () =>
                    {
                        try
                        {
                            // Uses the Google user's Email as the email and the Google user's Id
                            // as the password, with type Google, so later sign-ins must send the
                            // same pair.
                            var response = await _dependencyContainer.Client.PurchaseLogin(new PurchaseLoginRequest { email = GoogleLogin._googleService.CurrentUser.Email, password = GoogleLogin._googleService.CurrentUser.Id, type = (int)LoginType.Google });
                            Device.BeginInvokeOnMainThread(() => LoginBusyIndicator.IsRunning = false);
                            if (response.Response != null && response.Response.success)
                            {
                                // The same checker and indicator as the email login, so a rejected
                                // validity check stops before credentials are stored.
                                if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, LoginBusyIndicator)) return;
                                // Stores the Google email and Id under the Google login type, so
                                // the stored login stays tied to the Google account.
                                LoginHelper.SetInAppLoginStatus(GoogleLogin._googleService.CurrentUser.Email, GoogleLogin._googleService.CurrentUser.Id, (int)LoginType.Google);
                                await LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, _targetPage, true, this);
                            }
                            else
                            if (response.Response != null && response.Response.error != null)
                                Device.BeginInvokeOnMainThread(() => ShowAlert.DisplayAlert(AppResources.LoginFailed, response.Response.error, "OK"));
                        }
                        catch (Exception ex)
                        {
                            // Request failures end with the indicator stopped and the exception
                            // message in the alert.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                LoginBusyIndicator.IsRunning = false;
                                ShowAlert.DisplayAlert(AppResources.LoginFailed, ex.Message, "OK");
                            });
                        }
                    });
                }
                else
                    LoginBusyIndicator.IsRunning = false;
            }
            catch (Exception)
            {
                // Catches failures from LoginGoogleAsync itself and anything thrown before the
                // background task starts; the extra true argument selects a different ShowAlert
                // variant.
                LoginBusyIndicator.IsRunning = false;
                ShowAlert.DisplayAlert("", AppResources.LoginFailed, "OK", true);
            }
        }

        /// <summary>
        /// Its guard ignores LoginBusyIndicator, so a registration can start while an email login
        /// is running.
        /// </summary>
        private async void RegisterUser(object sender, EventArgs e)
        {
            if (RegisterBusyIndicator.IsRunning ||
                GoogleBusyIndicator.IsRunning) return;
            // All three fields must be non-null and non-empty before format or match checks run.
            if (RegistrationEmailEntry.Text == null || RegistrationPasswordEntry.Text == null || RegistrationPasswordEntry2.Text == null || RegistrationEmailEntry.Text.Equals("") || RegistrationPasswordEntry.Text.Equals("") || RegistrationPasswordEntry2.Text.Equals(""))
            {
                await ShowAlert.DisplayAlert(AppResources.RegistrationFailed, AppResources.PleaseFillInEmailAndPassword, "OK");
            }
            else
            {
                if (!EmailValidator.IsValidEmail(RegistrationEmailEntry.Text))
                {
                    await ShowAlert.DisplayAlert(AppResources.EmailFormatError,AppResources.PleaseCheckThatYouHaveEnteredTheCorrectEmailAddress, "OK");
                }
                else
                {
                    // String comparison is by value, so the two entries must match exactly,
                    // including case and spaces.
                    if (RegistrationPasswordEntry.Text != RegistrationPasswordEntry2.Text)
                    {
                        await ShowAlert.DisplayAlert(AppResources.RegistrationFailed, AppResources.ThePasswordsAreNotTheSame, "OK");
                    }
                    else
                    {

                        // This indicator also blocks LoginUser and the password-reset link until
                        // the response arrives.
                        RegisterBusyIndicator.IsRunning = true;
                        Task.Factory.StartNew(async () =>
                        {
                            try
                            {
                                var response = await _dependencyContainer.Client.PurchaseNewRegistration(new PurchaseNewRegistrationRequest { email = RegistrationEmailEntry.Text, password = RegistrationPasswordEntry.Text, type = (int)LoginType.InApp });
                                Device.BeginInvokeOnMainThread(() => RegisterBusyIndicator.IsRunning = false);
                                if (response.Response != null && response.Response.success)
                                {
                                    if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, RegisterBusyIndicator)) return;
                                    // A valid success swaps the start layout for the code layout,
                                    // where SendClicked completes the registration; no credentials
                                    // are stored yet.
                                    Device.BeginInvokeOnMainThread(() =>
                                        {
                                            RegisterStartLayout.IsVisible = false;
                                            SetOtpPasswordLayout.IsVisible = true;
                                        }
                                    );
                                }
                                else
                                if (response.Response != null && response.Response.error != null)
                                {
                                    Device.BeginInvokeOnMainThread(() => ShowAlert.DisplayAlert(AppResources.RegistrationFailed, response.Response.error, "OK"));
                                }
                            }
                            catch (Exception ex)
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    RegisterBusyIndicator.IsRunning = false;
                                    ShowAlert.DisplayAlert(AppResources.RegistrationFailed,ex.Message,"OK");
                                });
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Same highlight pattern as the login fields.
        /// </summary>
        private void RegistrationEmail_OnFocused(object sender, FocusEventArgs e)
        {
            RegistrationEmailInputLayout.ContainerBackgroundColor = (Color) Application.Current.Resources["HeaderBackgroundColor"];
        }

        /// <summary>
        /// Clears the registration email highlight.
        /// </summary>
        private void RegistrationEmail_UnFocused(object sender, FocusEventArgs e)
        {
            RegistrationEmailInputLayout.ContainerBackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// Highlights the first registration password field.
        /// </summary>
        private void RegistrationPassword_OnFocused(object sender, FocusEventArgs e)
        {
            RegistrationPasswordInputLayout.ContainerBackgroundColor = (Color) Application.Current.Resources["HeaderBackgroundColor"];
        }

        /// <summary>
        /// Clears the first password field highlight.
        /// </summary>
        private void RegistrationPassword_UnFocused(object sender, FocusEventArgs e)
        {
            RegistrationPasswordInputLayout.ContainerBackgroundColor = Color.Transparent;

        }

        /// <summary>
        /// Highlights the password confirmation field.
        /// </summary>
        private void RegistrationPassword2_OnFocused(object sender, FocusEventArgs e)
        {
            RegistrationPasswordInputLayout2.ContainerBackgroundColor = (Color) Application.Current.Resources["HeaderBackgroundColor"];
        }


        /// <summary>
        /// Clears the confirmation field highlight.
        /// </summary>
        private void RegistrationPassword2_UnFocused(object sender, FocusEventArgs e)
        {
            RegistrationPasswordInputLayout2.ContainerBackgroundColor = Color.Transparent;

        }

        /// <summary>
        /// Has no busy guard and no try around LoginGoogleAsync. It checks IsLoggedIn instead of
        /// CurrentUser, so an exception from the sign-in step leaves this async void handler
        /// uncaught.
        /// </summary>
        private async void RegisterWithGoogleClicked(System.Object sender, EventArgs e)
        {
            await Melleno.Logic.Helpers.GoogleLogin.LoginGoogleAsync();
            if (Melleno.Logic.Helpers.GoogleLogin._googleService.IsLoggedIn)
            {
                Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        // Registers with the Google Email and Id as the password, with type
                        // Google, matching what LoginWithGoogleClicked later sends.
                        var response = await _dependencyContainer.Client.PurchaseNewRegistration(new PurchaseNewRegistrationRequest { email = Melleno.Logic.Helpers.GoogleLogin._googleService.CurrentUser.Email, password = Melleno.Logic.Helpers.GoogleLogin._googleService.CurrentUser.Id, type = (int)LoginType.Google });
                        Device.BeginInvokeOnMainThread(() => GoogleBusyIndicator.IsRunning = false);
                        if (response.Response != null && response.Response.success)
                        {
                            if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, GoogleBusyIndicator)) return;
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                ShowAlert.DisplayAlert("", AppResources.RegistrationSuccessful, "OK", true);
                                // Polls ShowAlert.Answer every 250 ms until it is set, so
                                // credentials are stored and navigation continues only after the
                                // success alert is answered.
                                Task.Factory.StartNew(async () =>
                                {
                                    while (ShowAlert.Answer == null) await Task.Delay(250);
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        LoginHelper.SetInAppLoginStatus(Melleno.Logic.Helpers.GoogleLogin._googleService.CurrentUser.Email, Melleno.Logic.Helpers.GoogleLogin._googleService.CurrentUser.Id, (int)LoginType.Google);
                                        // The returned task is not awaited inside the main-thread
                                        // lambda.
                                        LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, _targetPage, true, this);
                                    });
                                });
                            });
                        }
                        else
                        if (response.Response != null && response.Response.error != null)
                        {
                            Device.BeginInvokeOnMainThread(() => ShowAlert.DisplayAlert(AppResources.RegistrationFailed, response.Response.error, "OK"));
                        }
                    }
                    catch (Exception ex)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            GoogleBusyIndicator.IsRunning = false;
                            ShowAlert.DisplayAlert(AppResources.RegistrationFailed,ex.Message,"OK");
                        });
                    }
                });
            }
        }
        
        /// <summary>
        /// Guarded only by its own indicator, and it depends on RegisterUser having succeeded. The
        /// email and password sent or stored here are read again from the registration fields, so
        /// editing them in between changes what is confirmed and saved.
        /// </summary>
        private async void SendClicked(object sender, EventArgs e)
        {
            if (SendBusyIndicator.IsRunning) return;

            // Only the code field is required here; the registration fields were checked by
            // RegisterUser.
            if ((OtpPasswordEntry.Text == null || OtpPasswordEntry.Text.Equals("")))
            {
                await ShowAlert.DisplayAlert("",AppResources.PleaseFillInAllTheFields, "OK");
            }
            else
            {
                SendBusyIndicator.IsRunning = true;
                Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        var response = await _dependencyContainer.Client.PurchaseRegisterOtpPassword(new PurchaseRegisterOtpPasswordRequest
                        {
                            email = RegistrationEmailEntry.Text,
                            otp = OtpPasswordEntry.Text
                        });

                        Device.BeginInvokeOnMainThread(() => SendBusyIndicator.IsRunning = false);

                        // No validity check runs here, unlike the other flows; success alone leads
                        // to the alert and sign-in.
                        if (response.Response != null && response.Response.success)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                ShowAlert.DisplayAlert("",AppResources.RegistrationSuccessful, "OK", true);

                                Task.Factory.StartNew(async () =>
                                {
                                    while (ShowAlert.Answer == null) await Task.Delay(250);
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        // Signs in with the email and password typed at
                                        // registration, as an in-app login.
                                        LoginHelper.SetInAppLoginStatus(RegistrationEmailEntry.Text, RegistrationPasswordEntry.Text, (int)LoginType.InApp);
                                        LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, _targetPage, true, this);
                                    });
                                });

                            });
                        }
                        else
                        if (response.Response != null && response.Response.error != null)
                        {
                            Device.BeginInvokeOnMainThread(() => ShowAlert.DisplayAlert(AppResources.ErrorMessage, response.Response.error, "OK"));
                        }
                    }
                    catch (Exception ex)
                    {

                        // Request failures reset the send indicator and show the exception
                        // message.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            SendBusyIndicator.IsRunning = false;
                            ShowAlert.DisplayAlert(AppResources.ErrorMessage,ex.Message,"OK");
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Highlights the code field.
        /// </summary>
        private void OtpPassword_OnFocused(object sender, FocusEventArgs e)
        {
            OtpPasswordInputLayout.ContainerBackgroundColor = (Color) Application.Current.Resources["HeaderBackgroundColor"];
        }

        /// <summary>
        /// Clears the code field highlight.
        /// </summary>
        private void OtpPassword_UnFocused(object sender, FocusEventArgs e)
        {
            OtpPasswordInputLayout.ContainerBackgroundColor = Color.Transparent;
        }
    }
}
