/*
 * Signs a user in, either with an email and password typed into the form or with a Google account,
 * by sending a PurchaseLoginRequest with the matching login type to the client's PurchaseLogin
 * call. The two busy indicators act as a shared guard: the back, email login and new-password
 * handlers return early while either one is running. On a successful and valid response, the
 * credentials are stored through LoginHelper. The overload of CheckForInAppLoginStatus that takes
 * navigation, the target page and this page then carries on from there. When the page reappears
 * after its first display and an in-app login is already recorded, it pops itself.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Resx;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginLightPage : ContentPage
    {
        /* Private Variables */
        private DependencyContainer _dependencyContainer;
        /// <summary>
        /// Holds the most recently constructed instance; each new LoginLightPage replaces it in the
        /// constructor.
        /// </summary>
        public static LoginLightPage myLoginLightPage;
        /// <summary>
        /// Passed on to LoginHelper after a successful login, and to the password-reset and
        /// registration pages opened from here.
        /// </summary>
        private Page _targetPage;
        /// <summary>
        /// False until the first OnAppearing, so the first display can be told apart from a later
        /// return to this page.
        /// </summary>
        private bool pageLoaded;

        public LoginLightPage(DependencyContainer dependencyContainer, Page targetPage)
        {
            // Reports the screen name and a page-load event before the UI is built.
            Logic.Firebase.Analytics.SetCurrentScreen("Light Bejelentkezés");
            Logic.Firebase.Analytics.LogEvent("PageLoaded");

            this.InitializeComponent();

            myLoginLightPage = this;
            this._targetPage = targetPage;
            _dependencyContainer = dependencyContainer;


            // Loads the logo as an embedded resource from the assembly that contains App, so the
            // image must be embedded there under exactly this name.
            GoogleLogo.Source = ImageSource.FromResource("Melleno.Images.google100.png", typeof(App).GetTypeInfo().Assembly);

            RegisterMessages();
        }

        private void RegisterMessages()
        {

        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
        }

        protected override void OnAppearing()
        {
            // The first appearance only sets the flag. Later appearances, such as returning from
            // the registration or password pages pushed below, pop this page when an in-app login
            // is already recorded.
            if (pageLoaded)
            {
                if (LoginHelper.CheckForInAppLoginStatus())
                {
                    Navigation.PopAsync();
                }
            }
            else
            {
                pageLoaded = true;
            }
        }

        /* Back Button Override */
        protected override bool OnBackButtonPressed()
        {
            // Returning true stops the platform's default back action so the custom navigation
            // runs instead; the async handler is started but not awaited.
            BackButtonClicked(this, EventArgs.Empty);
            return true;
        }

        private async void BackButtonClicked(object sender, EventArgs e)
        {
            if (LoginBusyIndicator.IsRunning || LightBusyIndicator.IsRunning)
            {
                return;
            }
            
            // Marks the page busy so that repeated back presses during the pop stop at the guard
            // above.
            LightBusyIndicator.IsRunning = true;
            
            // If a MainSearchPage is anywhere in the stack, a plain pop is enough. Otherwise one
            // is inserted directly beneath this page so that the pop lands on it.
            if (Navigation.NavigationStack.Any(p => p is MainSearchPage))
            {
                await Navigation.PopAsync();
            }
            else
            {
                Navigation.InsertPageBefore(new MainSearchPage(_dependencyContainer), this);
                await Navigation.PopAsync();
            }
        }

        private async void LoginUser(object sender, EventArgs e)
        {
            if (LoginBusyIndicator.IsRunning || LightBusyIndicator.IsRunning)
            {
                return;
            }
            
            // A null or empty field shows the wrong username or password alert without contacting
            // the server; text made only of spaces passes this check.
            if (EmailEntry.Text == null || PasswordEntry.Text == null || EmailEntry.Text.Equals("") || PasswordEntry.Text.Equals(""))
            {
                await ShowAlert.DisplayAlert(AppResources.LoginFailed, AppResources.WrongUsernameOrPassword);
                return;
            }

            // The format check also runs before any network call.
            if (!EmailValidator.IsValidEmail(EmailEntry.Text))
            {
                await ShowAlert.DisplayAlert(AppResources.EmailFormatError, AppResources.PleaseCheckThatYouHaveEnteredTheCorrectEmailAddress);
                return;
            }
            
            LoginBusyIndicator.IsRunning = true;

            // StartNew with an async lambda returns a Task<Task> that is not awaited, so the
            // handler returns at once. Failures inside are handled only by the inner try.
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    var result = await _dependencyContainer.Client.PurchaseLogin(new PurchaseLoginRequest()
                    {
                        email = EmailEntry.Text,
                        password = PasswordEntry.Text,
                        type = ((int)LoginType.InApp)
                    });

                    // Clears the indicator on the main thread as soon as the server answers,
                    // whether or not the login succeeded.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        LoginBusyIndicator.IsRunning = false;
                    });

                    if (result.Response != null && result.Response.success)
                    {                        
                        // ValidResponseChecker receives the valid flag, the response text and the
                        // indicator. When it returns false, the login stops without storing any
                        // credentials.
                        if (!ValidResponseChecker.Check(result.Response.valid, result.Response.text, LoginBusyIndicator))
                        {
                            return;
                        }
                        
                        // The credentials are stored first. Then the navigating overload continues
                        // with the target page, passing true and this page.
                        LoginHelper.SetInAppLoginStatus(EmailEntry.Text, PasswordEntry.Text, (int)LoginType.InApp);

                        await LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, _targetPage, true, this);
                    }
                    else
                    {
                        // A failed response that carries no error text shows nothing to the user.
                        if (result.Response != null && result.Response.error != null)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                ShowAlert.DisplayAlert(AppResources.LoginFailed, result.Response.error);
                            });

                        }
                    }

                }
                catch (Exception ex)
                {
                    // Any exception, including one from PurchaseLogin, clears the indicator and
                    // shows the exception's message.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        LoginBusyIndicator.IsRunning = false;
                        ShowAlert.DisplayAlert(AppResources.LoginFailed, ex.Message);
                    });

                }
            });

        }

        private void GetNewPasswordClicked(object sender, EventArgs e)
        {
            if (LoginBusyIndicator.IsRunning || LightBusyIndicator.IsRunning)
            {
                return;
            }
            
            // Opens the password-reset page with the same container and target page, so the flow
            // can continue to that target afterwards.
            Navigation.PushAsync(new AskForNewPasswordLight(_dependencyContainer, _targetPage));
        }

        /* Entry Focus and Focus Lose */
        private void Email_OnFocused(object sender, FocusEventArgs e)
        {
            // The HeaderBackgroundColor resource must exist and hold a Color; otherwise the lookup
            // or the cast throws.
            UserNameInputLayout.ContainerBackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"];
        }
        private void Email_UnFocused(object sender, FocusEventArgs e)
        {
            UserNameInputLayout.ContainerBackgroundColor = Color.Transparent;
        }

        private void Password_OnFocused(object sender, FocusEventArgs e)
        {
            PasswordInputLayout.ContainerBackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"];
        }
        private void Password_UnFocused(object sender, FocusEventArgs e)
        {
            PasswordInputLayout.ContainerBackgroundColor = Color.Transparent;
        }
        
        protected override void OnDisappearing()
        {

        }
        
        private async void LoginWithGoogleClicked(object sender, EventArgs e)
        {
            try
            {
                // After the Google sign-in, a null CurrentUser means no account was obtained, and
                // the else branch only clears the indicator.
                await GoogleLogin.LoginGoogleAsync();
                if (GoogleLogin._googleService.CurrentUser != null)
                {
                    Task.Factory.StartNew(async () =>
                    {
                        try
                        {                            
                            // Uses the same request and response flow as the email login, but with
                            // the Google user's Email and Id and the Google login type.
                            var result = await _dependencyContainer.Client.PurchaseLogin(new PurchaseLoginRequest()
                            {
                                email = GoogleLogin._googleService.CurrentUser.Email,
                                password = GoogleLogin._googleService.CurrentUser.Id,
                                type = ((int)LoginType.Google)
                            });

                            Device.BeginInvokeOnMainThread(() =>
                            {
                                LoginBusyIndicator.IsRunning = false;
                            });

                            if (result.Response != null && result.Response.success)
                            {
                                if (!ValidResponseChecker.Check(result.Response.valid, result.Response.text, LoginBusyIndicator))
                                {
                                    return;
                                }
                                
                                LoginHelper.SetInAppLoginStatus(GoogleLogin._googleService.CurrentUser.Email, GoogleLogin._googleService.CurrentUser.Id, (int)LoginType.Google);

                                await LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, _targetPage, true, this);
                            }
                            else
                            {
                                if (result.Response != null && result.Response.error != null)
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        ShowAlert.DisplayAlert(AppResources.LoginFailed, result.Response.error);
                                    });

                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                LoginBusyIndicator.IsRunning = false;
                                ShowAlert.DisplayAlert(AppResources.LoginFailed, ex.Message);
                            });

                        }

                    });

                }
                else
                {
                    LoginBusyIndicator.IsRunning = false;
                }
            }
            catch (Exception)
            {
                // Catches failures from the sign-in step itself, outside the background task, and
                // shows a generic failure alert.
                LoginBusyIndicator.IsRunning = false;
                ShowAlert.DisplayAlert("", AppResources.LoginFailed, "OK", true);
            }
        }

        private async void RegisterClicked(object sender, EventArgs e)
        {
            // The registration page gets the same container and target page as this one.
            await Navigation.PushAsync(new RegistrationLight(_dependencyContainer, _targetPage));

        }
    }
}
