/*
 * Drives the slide-in menu header, which is bound to the current user and has a logout button and
 * a login button. Logout clears the saved credentials first. A full login then calls the server on
 * a background task and navigates on the main thread, while a light login navigates at once. Both
 * paths make a new LoginPage the stack root, pop to it and only then clear the user. Both handlers
 * use the static dependency container, so it must be set before any click.
 */
using Melleno.Models.SharedPreferences;
using Melleno.Pages;
using Melleno.Resx;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SlideInMenuHeader : ContentView
    {
        /// <summary>
        /// Static, so every header instance shares one container.
        /// </summary>
        public static Melleno.Logic.Helpers.DependencyContainer _dependencyContainer;

        public SlideInMenuHeader()
        {
            InitializeComponent();
            HeaderLayout.BindingContext = App.CurrentUser;
        }

        private async void HeaderButtonClicked(object sender, EventArgs e )
        {
            if (App.CurrentUser.IsLoggedIn)
            {
                // Runs before the server call, so credentials stay cleared even when logout fails.
                Melleno.Models.SharedPreferences.SharedPreferences.RememberMe = false;
                Melleno.Models.SharedPreferences.SharedPreferences.LastUsedUserName = "";
                Melleno.Models.SharedPreferences.SharedPreferences.LastUsedPassword = "";
                Preferences.Set("LightUserType", -1);

                // StartNew with an async lambda yields Task<Task>, so this await ends at the
                // lambda's first await and the menu toggle below can run before logout completes.
                await Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        var result = await _dependencyContainer.Client.Logout();

                        if (result.WasSuccessful == true)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                // Inserting before index 0 makes LoginPage the root, so
                                // PopToRootAsync lands on it.
                                Navigation.InsertPageBefore(new LoginPage(_dependencyContainer, true, false, null, false), Navigation.NavigationStack[0]);
                                await Task.Delay(500);
                                await Navigation.PopToRootAsync();
                                await Task.Delay(500);
                                App.CurrentUser.LogoutUser();

                            });
                        }
                        else
                        {
                            _dependencyContainer.LoggerClass.LogError("Logout FAILED");
                        }
                    }
                    catch (Exception ex)
                    {

                            // Failures are only logged, and the user stays logged in.
                            _dependencyContainer.LoggerClass.LogError(ex.Message);
                    }
                });
             } else if (App.CurrentUser.IsLightLoggedIn)
            {
                // Light login has no server session, so only the local reset and navigation run.
                Melleno.Models.SharedPreferences.SharedPreferences.RememberMe = false;
                Melleno.Models.SharedPreferences.SharedPreferences.LastUsedUserName = "";
                Melleno.Models.SharedPreferences.SharedPreferences.LastUsedPassword = "";
                Preferences.Set("LightUserType", -1);

                Navigation.InsertPageBefore(new LoginPage(_dependencyContainer, true, false, null, false), Navigation.NavigationStack[0]);
                await Task.Delay(500);
                await Navigation.PopToRootAsync();
                await Task.Delay(500);
                App.CurrentUser.LogoutUser();
            }

            // The menu is toggled only when a main search page instance is registered.
            if (MainSearchPage.MyMainSearchPage != null)
            {
                MessagingCenter.Send<MainSearchPage, string>(MainSearchPage.MyMainSearchPage, "ToggleMenu", "");
            }
        }

        private async void LoginClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new LoginPage(_dependencyContainer, false, false, null, false));

            MessagingCenter.Send<MainSearchPage, string>(MainSearchPage.MyMainSearchPage, "ToggleMenu", "");
        }
    }
}
