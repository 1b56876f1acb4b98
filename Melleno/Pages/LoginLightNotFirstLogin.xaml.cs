/*
 * Shows a returning user a one-tap login using the credentials and login type saved by an earlier
 * session, plus ways to switch to another account or go back. The constructor logs analytics,
 * keeps the dependency container and target page, and sets the logo and the button label showing
 * the last user name. LoginAs reads the saved email, password and login type, then on a background
 * task sends a PurchaseLogin request for that type. On a valid success it saves the login state
 * and hands off to LoginHelper with the target page; on failure it shows an alert on the main
 * thread. The other handlers replace this page in the navigation stack rather than pushing on top
 * of it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.SharedPreferences;
using Melleno.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginLightNotFirstLogin : ContentPage
    {
        /// <summary>
        /// Used for the API client and passed to every page this page creates.
        /// </summary>
        private DependencyContainer _dependencyContainer;
        /// <summary>
        /// Carried through to the login flows so LoginHelper can continue to it after a successful
        /// login.
        /// </summary>
        private Page _targetPage;
        
        public LoginLightNotFirstLogin(DependencyContainer dependencyContainer, Page targetPage)
        {
            // Analytics are recorded before InitializeComponent, so the screen is logged even
            // before the view is built.
            Logic.Firebase.Analytics.SetCurrentScreen("Light Bejelentkezés");
            Logic.Firebase.Analytics.LogEvent("PageLoaded");
            InitializeComponent();
            _targetPage = targetPage;
            _dependencyContainer = dependencyContainer;

            // The image is read from an embedded resource in the App assembly, with the resource
            // name taken from AppResources.
            GalralorLogo.Source = ImageSource.FromResource(AppResources.galralor200, typeof(App).GetTypeInfo().Assembly);
            LoginAsButton.Text = AppResources.LoginAs + " " + SharedPreferences.LastUsedUserName;
        }
        
        /// <summary>
        /// Returning true stops the default back navigation, so the hardware button follows the
        /// same route as BackButtonClicked.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            BackButtonClicked(this, System.EventArgs.Empty);
            return true;
        }
        private async void BackButtonClicked(object sender, System.EventArgs e)
        {
            // If a MainSearchPage is already in the stack, a plain pop is enough; otherwise a new
            // one is inserted beneath this page so the pop lands on it.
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
        
        /// <summary>
        /// Logs in again with the saved credentials; the stored login type picks which of the three
        /// request branches runs.
        /// </summary>
        private async void LoginAs(object sender, System.EventArgs e)
        {
            // The indicator's running state doubles as a guard, so taps while a request is in
            // flight are ignored.
            if (LoginAsBusyIndicator.IsRunning) return;

            LoginAsBusyIndicator.IsRunning = true;
            // The email comes from the Preferences key directly, while the password comes through
            // SharedPreferences.
            var _email = Preferences.Get("LastUsedUserName", "");
            var _pass = SharedPreferences.LastUsedPassword;
            // The default -1 is used when no type was stored; a value matching none of the three
            // branches sends no request.
            var InAppLoginType = Preferences.Get("LightUserType", -1);
            if (InAppLoginType == (int)LoginType.InApp)
                Task.Factory.StartNew(async () =>
                {
                    // The request runs on a task started with Task.Factory.StartNew, so every UI
                    // change below is sent back through BeginInvokeOnMainThread.
                    try
                    {
                        var res = await _dependencyContainer.Client.PurchaseLogin(new PurchaseLoginRequest
                        {
                            email = _email,
                            password = _pass,
                            type = (int)LoginType.InApp
                        });

                        // The indicator is stopped before the response is inspected, so it is
                        // cleared for success and error alike.
                        Device.BeginInvokeOnMainThread(() => { LoginAsBusyIndicator.IsRunning = false; });
                        if (res.Response != null && res.Response.success)
                        {
                            // Even a successful response can be rejected here using its valid flag
                            // and text; the method then returns without saving the login.
                            if (!ValidResponseChecker.Check(res.Response.valid, res.Response.text,
                                LoginAsBusyIndicator)) return;

                            // The credentials and type are saved first, so
                            // CheckForInAppLoginStatus sees them when it continues to the target
                            // page from this page.
                            LoginHelper.SetInAppLoginStatus(_email, _pass, (int)LoginType.InApp);
                            await LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, _targetPage,
                                true,
                                this);
                        }
                        else if (res.Response != null && res.Response.error != null)
                        {
                            // Only a response carrying an error shows the alert; a response with
                            // neither success nor error shows nothing.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                ShowAlert.DisplayAlert("", AppResources.LoginFailed, "OK", true);
                            });
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception from the request or the follow-up clears the indicator and
                        // shows the same failure alert.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            LoginAsBusyIndicator.IsRunning = false;
                            ShowAlert.DisplayAlert("", AppResources.LoginFailed, "OK", true);
                        });
                    }
                });
            else if (InAppLoginType == (int)LoginType.Google)
                Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        // Same flow as the InApp branch, but with the Google type sent and saved.
                        var res = await _dependencyContainer.Client.PurchaseLogin(new PurchaseLoginRequest
                        {
                            email = _email,
                            password = _pass,
                            type = (int)LoginType.Google
                        });

                        Device.BeginInvokeOnMainThread(() => { LoginAsBusyIndicator.IsRunning = false; });
                        if (res.Response != null && res.Response.success)
                        {
                            if (!ValidResponseChecker.Check(res.Response.valid, res.Response.text,
                                LoginAsBusyIndicator)) return;

                            LoginHelper.SetInAppLoginStatus(_email, _pass, (int)LoginType.Google);
                            await LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, _targetPage,
                                true,
                                this);
                        }
                        else if (res.Response != null && res.Response.error != null)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                ShowAlert.DisplayAlert("", AppResources.LoginFailed, "OK", true);
                            });
                        }
                    }
                    catch (Exception)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            LoginAsBusyIndicator.IsRunning = false;
                            ShowAlert.DisplayAlert("", AppResources.LoginFailed, "OK", true);
                        });
                    }
                });
            else if (InAppLoginType == (int)LoginType.Facebook)
                Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        // Same flow as the InApp branch, but with the Facebook type sent and
                        // saved.
                        var res = await _dependencyContainer.Client.PurchaseLogin(new PurchaseLoginRequest
                        {
                            email = _email,
                            password = _pass,
                            type = (int)LoginType.Facebook
                        });

                        Device.BeginInvokeOnMainThread(() => { LoginAsBusyIndicator.IsRunning = false; });
                        if (res.Response != null && res.Response.success)
                        {
                            if (!ValidResponseChecker.Check(res.Response.valid, res.Response.text,
                                LoginAsBusyIndicator)) return;

                            LoginHelper.SetInAppLoginStatus(_email, _pass, (int)LoginType.Facebook);
                            await LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, _targetPage,
                                true,
                                this);
                        }
                        else if (res.Response != null && res.Response.error != null)
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                ShowAlert.DisplayAlert("", AppResources.LoginFailed, "OK", true);
                            });
                        }
                    }
                    catch (Exception)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            LoginAsBusyIndicator.IsRunning = false;
                            ShowAlert.DisplayAlert("", AppResources.LoginFailed, "OK", true);
                        });
                    }
                });
        }

        private async void LoginWithAnotherLightUser(object sender, EventArgs e)
        {
            // Inserting the new page before this one and then popping replaces this page, so going
            // back from the new page skips it.
            Navigation.InsertPageBefore(new LoginLightPageTabbed(_dependencyContainer, _targetPage), this);
            await Navigation.PopAsync();
        }
        
        private async void LoginWithPremium(object sender, EventArgs e)
        {
            // Replaces this page with the premium LoginPage, passing the target page on with the
            // flags as given.
            Navigation.InsertPageBefore(new LoginPage(_dependencyContainer, false,false, _targetPage, true), this);
            await Navigation.PopAsync();
        }
    }
}
