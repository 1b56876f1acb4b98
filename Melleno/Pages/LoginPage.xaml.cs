/*
 * Code-behind for the login screen, where credentials are entered and the sign-in, test-mode login
 * and logout flows start. The constructor stores the navigation options, and the handlers it
 * registers listen for messages whose sender type is LoginPage: they show errors, run the rights
 * check after sign-in, log out and stop the busy indicators. The two busy indicators double as a
 * lock, because every user action returns early while either one is running. A login or back
 * action sets an indicator, and it is cleared later by a message handler or a timed delay.
 * OnParentSet drops all four subscriptions once the page leaves the navigation tree.
 */
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models.SharedPreferences;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {

        /// <summary>
        /// Passed to LoginHelper and to the pages opened from here. A login whose username starts
        /// with "@@" replaces it with a test-mode container.
        /// </summary>
        DependencyContainer _dependencyContainer;
        /// <summary>
        /// Static handle that each new instance overwrites, so it points at the most recently
        /// constructed login page.
        /// </summary>
        public static LoginPage myLoginPage;
        /// <summary>
        /// These two flags are read only on the first OnAppearing, so each message shows at most
        /// once per instance.
        /// </summary>
        bool ShowLogoutMessage;
        bool ShowNoPermissionMessage;
        public LoginPage(DependencyContainer dependencyContainer, bool showLogoutMessage = false, bool showNoPermissionMessage = false, Page targetPage = null, bool popOnly = false)
        {
            Analytics.SetCurrentScreen("Bejelentkezés");
            Analytics.LogEvent("PageLoaded");
            InitializeComponent();

            myLoginPage = this;
            ShowLogoutMessage = showLogoutMessage;
            ShowNoPermissionMessage = showNoPermissionMessage;
            _targetPage = targetPage;
            _popOnly = popOnly;
            _dependencyContainer = dependencyContainer;
            GalralorLogo.Source = ImageSource.FromResource(Resx.AppResources.galralor200, typeof(App).GetTypeInfo().Assembly);
            RememberMeCheckBox.IsChecked = SharedPreferences.RememberMe;

            // The information icon is hidden when PremiumHider reports it should not be visible,
            // and InformationClicked is then unreachable through it.
            if (!PremiumHider.IsVisible())
            {
                InformationIcon.IsVisible = false;
            }

            RegisterMessages();
        }

        /// <summary>
        /// Each Subscribe is preceded by an Unsubscribe for the same page and message, so calling
        /// this again does not stack duplicate handlers.
        /// </summary>
        private void RegisterMessages()
        {
            MessagingCenter.Unsubscribe<LoginPage, String>(this, "ShowError");
            MessagingCenter.Subscribe<LoginPage, String>(this, "ShowError", (sender, arg) =>
            {
                try
                {
                    // Messages may arrive off the UI thread, so any alert or control change is
                    // marshalled to the main thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ShowAlert.DisplayAlert(Resx.AppResources.ErrorMessage, arg, "OK");
                    });
                }
                catch (Exception)
                {

                }
            });

            MessagingCenter.Unsubscribe<LoginPage, String>(this, "UserAndRights");
            MessagingCenter.Subscribe<LoginPage, String>(this, "UserAndRights", (sender, arg) =>
            {
                // The handler is one-shot: it unsubscribes itself before running. A repeated
                // message cannot start a second rights check, and only the constructor registers
                // it again.
                MessagingCenter.Unsubscribe<LoginPage, String>(this, "UserAndRights");
                try
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        LoginBusyIndicator.IsRunning = true;
                        await LoginHelper.UserAndRights(_dependencyContainer, this, UserNameEntry.Text, PasswordEntry.Text, _targetPage, _popOnly);
                        // The indicator stays on for two seconds after the check finishes, which
                        // keeps the busy lock in place while any navigation settles.
                        await Task.Delay(2000);
                        LoginBusyIndicator.IsRunning = false;
                    });
                }
                catch (Exception)
                {

                }
            });


            MessagingCenter.Unsubscribe<LoginPage, String>(this, "Logout");
            // Local user state is cleared on the main thread while the server logout runs on a
            // separate task. The indicator is switched off only after that server call returns.
            MessagingCenter.Subscribe<LoginPage, String>(this, "Logout", (sender, arg) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    LoginBusyIndicator.IsRunning = true;
                    App.CurrentUser.LogoutUser();
                });
                Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        await _dependencyContainer.Client.Logout();
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            LoginBusyIndicator.IsRunning = false;
                        });
                    }
                    catch (Exception)
                    {

                    }
                });
            });

            MessagingCenter.Unsubscribe<LoginPage, String>(this, "StopBusyIndicator");
            // Clears both indicators, which releases the busy lock for every button handler.
            MessagingCenter.Subscribe<LoginPage, String>(this, "StopBusyIndicator", (sender, arg) =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            LoginBusyIndicator.IsRunning = false;
                            LightBusyIndicator.IsRunning = false;
                        }
                        catch (Exception)
                        {
                        }
                    });
                }
                catch (Exception)
                {
                }
            });



        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // A null Parent means the page was removed, so the handlers are dropped and cannot act
            // on a detached page.
            if (Parent is null)
            {
                MessagingCenter.Unsubscribe<LoginPage, String>(this, "ShowError");
                MessagingCenter.Unsubscribe<LoginPage, String>(this, "UserAndRights");
                MessagingCenter.Unsubscribe<LoginPage, String>(this, "StopBusyIndicator");
                MessagingCenter.Unsubscribe<LoginPage, String>(this, "Logout");
            }
        }

        protected override void OnAppearing()
        {
            if (App.CurrentUser.IsInTestMode)
            {
                BackgroundColor = Color.Red;
            }
            // Later appearances, such as coming back from a pushed page, skip the one-time alerts.
            // In that case the page pops itself when a login has already succeeded.
            if (pageLoaded)
            {
                if (LoginHelper.CheckForInAppLoginStatus())
                {
                    _ = Navigation.PopAsync();
                }
                return;
            }
            pageLoaded = true;

            if (ShowLogoutMessage)
            {
                // The logout alert takes precedence: when both flags are set, only this message is
                // shown.
                ShowAlert.DisplayAlert("", Resx.AppResources.LogoutSuccessfull, "OK", true);
            }
            else if (ShowNoPermissionMessage)
            {
                ShowAlert.DisplayAlert("", Resx.AppResources.NoPermission, "OK");
            }
        }
        /// <summary>
        /// The hardware back button uses the same logic as the on-screen button. Returning true
        /// suppresses the default pop.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            BackButtonClicked(this, EventArgs.Empty);
            return true;
        }
        async void BackButtonClicked(object sender, EventArgs e)
        {
            if (LoginBusyIndicator.IsRunning || LightBusyIndicator.IsRunning)
            {
                return;
            }
            LightBusyIndicator.IsRunning = true;
            // Stops a sign-in that finishes after leaving from triggering the rights check on this
            // page.
            MessagingCenter.Unsubscribe<LoginPage, String>(this, "UserAndRights");
            // The user always lands on MainSearchPage. If one is anywhere in the stack, the
            // current page is popped. Otherwise a fresh MainSearchPage is inserted directly
            // beneath this page and then revealed by the pop.
            if (Navigation.NavigationStack.Any(p => p is MainSearchPage))
            {
                _ = await Navigation.PopAsync();
            }
            else
            {
                Navigation.InsertPageBefore(new MainSearchPage(_dependencyContainer), this);
                _ = await Navigation.PopAsync();
            }
        }

        async void InformationClicked(object sender, EventArgs e)
        {
            if (LoginBusyIndicator.IsRunning || LightBusyIndicator.IsRunning)
            {
                return;
            }
            await Navigation.PushAsync(new LoginInformationPage());
        }

        /// <summary>
        /// Fills in the test account and reuses LoginUser, whose "@@" prefix check switches to the
        /// test-mode branch.
        /// </summary>
        async void LoginTestUser(object sender, EventArgs e)
        {
            UserNameEntry.Text = "@@mobiltest";
            PasswordEntry.Text = "<TEST_USER_PASSWORD>";
            LoginUser(null, new EventArgs());
        }

        async void LoginUser(object sender, EventArgs e)
        {
            if (LoginBusyIndicator.IsRunning || LightBusyIndicator.IsRunning)
            {
                return;
            }
            // Null and empty fields are both rejected with the same wrong-credentials alert, and
            // no login is attempted.
            if (this.UserNameEntry.Text == null || this.PasswordEntry.Text == null || UserNameEntry.Text.Equals("") || PasswordEntry.Text.Equals(""))
            {
                await ShowAlert.DisplayAlert(Resx.AppResources.LoginFailed, Resx.AppResources.WrongUsernameOrPassword, "OK");
                return;
            }
            // Example: "@@mobiltest" sets the test-mode flag, rebuilds the container with that
            // flag and turns the background red. It then logs in as "mobiltest", because
            // Substring(2) strips the prefix.
            if (UserNameEntry.Text.StartsWith("@@"))
            {
                App.CurrentUser.IsInTestMode = true;
                // The container must be rebuilt before Login so that the login call and later
                // pages use the test-mode dependencies.
                _dependencyContainer = new DependencyContainer(Navigation, App.CurrentUser.IsInTestMode);
                BackgroundColor = Color.Red;
                string actualUsername = UserNameEntry.Text.Substring(2);
                LoginBusyIndicator.IsRunning = true;
                await LoginHelper.Login(_dependencyContainer, this, actualUsername, PasswordEntry.Text, _targetPage, _popOnly);
            }
            else
            {
                LoginBusyIndicator.IsRunning = true;
                await LoginHelper.Login(_dependencyContainer, this, UserNameEntry.Text, PasswordEntry.Text, _targetPage, _popOnly);
            }            
        }

        void GetNewPasswordClicked(object sender, EventArgs e)
        {
            if (LoginBusyIndicator.IsRunning || LightBusyIndicator.IsRunning)
            {
                return;
            }
            // The push is not awaited, so the handler returns before navigation completes.
            Navigation.PushAsync(new AskForNewPassword(_dependencyContainer));
        }

        void UserName_OnFocused(object sender, FocusEventArgs e)
        {
            // Highlights the username field on focus using the app-wide header colour.
            // UserName_UnFocused resets it to transparent.
            UserNameInputLayout.ContainerBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["HeaderBackgroundColor"];

        }

        void UserName_UnFocused(object sender, FocusEventArgs e)
        {
            UserNameInputLayout.ContainerBackgroundColor = Color.Transparent;

        }

        void Password_OnFocused(object sender, FocusEventArgs e)
        {
            PasswordInputLayout.ContainerBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["HeaderBackgroundColor"];

        }

        void Password_UnFocused(object sender, FocusEventArgs e)
        {
            PasswordInputLayout.ContainerBackgroundColor = Color.Transparent;

        }

        void RememberMeClicked(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            // GetValueOrDefault stores an indeterminate (null) checkbox state as false.
            SharedPreferences.RememberMe = e.IsChecked.GetValueOrDefault();
        }

        Page _targetPage;
        bool _popOnly;
        /// <summary>
        /// False until the first OnAppearing, which sets it so the one-time alerts do not repeat.
        /// </summary>
        bool pageLoaded;

        protected override void OnDisappearing()
        {
        }

        /// <summary>
        /// The light button behaves exactly like back, including the busy-lock check.
        /// </summary>
        private void LightButtonClicked(object sender, EventArgs e)
        {
            BackButtonClicked(this, EventArgs.Empty);
        }
    }
}
