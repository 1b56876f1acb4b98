/*
 * Runs the full server login and the follow-up profile load, keeps the outcome in the shared
 * App.CurrentUser and in preferences, and then rearranges the navigation stack. Login checks the
 * credentials and rights, may divert to a marketing message page, and otherwise hands on to
 * UserAndRights, which fills the profile fields and chooses the page to show. On failure, refusal
 * or error, Login stops the login page's busy indicator through MessagingCenter. The
 * CheckForInAppLoginStatus overloads and SetInAppLoginStatus handle the lighter in-app login. A
 * full login stores -1 as the light user type, which later steers the light check toward the
 * tabbed light-login page.
 */
using System;
using Melleno.Models;
using Melleno.Models.ApiModels;
using Melleno.Models.SharedPreferences;
using Melleno.Models.ViewModels;
using Melleno.Pages;
using Melleno.Resx;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.UI.Views;
using System.Collections.Concurrent;

namespace Melleno.Logic.Helpers
{
    public class LoginHelper
    {
        public static async Task Login(DependencyContainer dependencyContainer, Page page, string name, string password, Page targetPage = null, bool popOnly = false)
        {
            // StartNew with an async lambda yields a Task<Task>, and awaiting it completes once
            // the lambda hands back its inner task, so the caller resumes before the steps below
            // have finished.
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    // One call returns both the login verdict and the user's rights list used
                    // further down.
                    var loginResponse = await dependencyContainer.Client.LoginAndRights(name, password);
                    if (!loginResponse.WasSuccessful)
                    {
                        // The alert is queued to the main thread and is shown only when a response
                        // body came back; a failure without a body shows nothing but still frees
                        // the page below.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (loginResponse.Response != null)
                            {
                                ShowAlert.DisplayAlert(AppResources.LoginFailed, AppResources.WrongUsernameOrPassword, "OK", false);
                            }
                        });
                        // Every failure path sends this message so the login page stops showing
                        // its busy state and can be used again.
                        MessagingCenter.Send(LoginPage.myLoginPage, "StopBusyIndicator", "");
                        return;
                    }
                    // A refusal (e.g. an expired subscription) shows its text and frees the page.
                    if (!ValidResponseChecker.Check(loginResponse.Response.valid, loginResponse.Response.text))
                    {
                        MessagingCenter.Send(LoginPage.myLoginPage, "StopBusyIndicator", "");
                        return;
                    }
                    dependencyContainer.LoggerClass.LogInfo("User login successfull", "Login");
                    App.CurrentUser.IsLoggedIn = true;
                    // Stores the credentials for later use; the -1 below resets any light login
                    // type left from an earlier in-app login.
                    SharedPreferences.LastUsedUserName = name;
                    SharedPreferences.LastUsedPassword = password;
                    Preferences.Set("LightUserType", -1);

                    // A fresh list replaces the rights of any earlier login instead of adding to
                    // them.
                    App.CurrentUser.Rights = new List<Rights>();
                    dependencyContainer.LoggerClass.LogInfo("User rights:", "Login");
                    foreach (var right in loginResponse.Response.rights)
                    {
                        App.CurrentUser.Rights.Add(right);
                        dependencyContainer.LoggerClass.LogInfo(right.ToString(), "Login");
                    }
                    // Premium is derived only from the number of rights: for example three
                    // returned rights give true, an empty list gives false.
                    if (App.CurrentUser.Rights.Count > 0)
                    {
                        App.CurrentUser.IsPremium = true;
                        dependencyContainer.LoggerClass.LogInfo("User is Premium:", "Login");
                    }
                    else
                    {
                        App.CurrentUser.IsPremium = false;
                        dependencyContainer.LoggerClass.LogInfo("User is NOT Premium:", "Login");
                    }

                    // Asks for at most one message of type gct for the current app version.
                    var messagesResponse = await dependencyContainer.Client.GetMessages(new MessagesRequest()
                    {
                        maxcount = 1,
                        type = new List<MessageType>() { MessageType.gct },
                        version = Constants.AppVersionInt
                    });
                    // Any non-empty successful response diverts the flow; a null or failed
                    // response falls through to the normal profile load.
                    if (messagesResponse != null && messagesResponse.WasSuccessful && messagesResponse.Response != null && messagesResponse.Response.Count() > 0)
                    {
                        dependencyContainer.LoggerClass.LogInfo("GetMessages result:", "Login");
                        foreach (var message in messagesResponse.Response)
                        {
                            dependencyContainer.LoggerClass.LogInfo(message.title, "Login");
                        }
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Only the first message is shown.
                            page.Navigation.PushAsync(new MarketingMessagePage(dependencyContainer, messagesResponse.Response.First()));
                            return;
                        });
                        // This branch ends the login without calling UserAndRights and without
                        // stopping the busy indicator.
                        return;
                    }
                    await UserAndRights(dependencyContainer, page, name, password, targetPage, popOnly);
                }
                catch (Exception exc)
                {
                    // Any exception in the sequence above ends here, including one raised by a
                    // response with missing fields; only its message is logged.
                    dependencyContainer.LoggerClass.LogError(exc.Message, "Login");
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ShowAlert.DisplayAlert(AppResources.LoginFailed, AppResources.ErrorDuringServerCommunication, "OK", false);
                    });
                    MessagingCenter.Send(LoginPage.myLoginPage, "StopBusyIndicator", "");
                }
            });
        }

        /// <summary>
        /// Loads the profile and then decides the next page: targetPage wins over popOnly, which
        /// wins over the default of showing MainSearchPage.
        /// </summary>
        public static async Task UserAndRights(DependencyContainer dependencyContainer, Page page, string name, string password, Page targetPage = null, bool popOnly = false)
        {
            await Task.Factory.StartNew(async () =>
            {
                var userResponse = await dependencyContainer.Client.UserProfile();
                // The profile update and all navigation run together on the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (userResponse.WasSuccessful)
                    {
                        App.CurrentUser.Name = userResponse.Response.name;
                        App.CurrentUser.CompanyName = userResponse.Response.firmname;
                        App.CurrentUser.Username = userResponse.Response.userid;
                        App.CurrentUser.Headquarters = userResponse.Response.headquarters;
                        App.CurrentUser.FirmName = userResponse.Response.firmname;
                    }
                    else
                    {
                        // On a failed profile call the fields are emptied so no earlier user's
                        // details remain.
                        App.CurrentUser.Name = "";
                        App.CurrentUser.CompanyName = "";
                        App.CurrentUser.Username = "";
                        App.CurrentUser.Headquarters = "";
                        App.CurrentUser.FirmName = "";
                    }

                    if (targetPage != null)
                    {
                        try
                        {
                            // Insert then pop replaces the current page: a stack [A, Login]
                            // becomes [A, Target, Login] and then [A, Target].
                            page.Navigation.InsertPageBefore(targetPage, page);
                            page.Navigation.PopAsync();
                        }
                        catch (Exception)
                        {
                            // If rearranging the stack throws, the search page is pushed instead.
                            page.Navigation.PushAsync(new MainSearchPage(dependencyContainer));
                        }
                    }
                    else if (popOnly)
                    {
                        try
                        {
                            page.Navigation.PopAsync();
                        }
                        catch (Exception)
                        {
                            page.Navigation.PushAsync(new MainSearchPage(dependencyContainer));
                        }
                    }
                    else
                    {
                        // Keeps a single MainSearchPage: a stack [Main, X, Login] becomes [X,
                        // Login], then [X, Main, Login] after the insert and [X, Main] after the
                        // pop.
                        if (page.Navigation.NavigationStack.Any(p => p is MainSearchPage))
                        {
                            dependencyContainer.LoggerClass.LogInfo("homepage is already exists - remove it from stack", "UserAndRights");
                            var homepage = page.Navigation.NavigationStack.FirstOrDefault(p => p is MainSearchPage);
                            page.Navigation.RemovePage(homepage);
                        }

                        dependencyContainer.LoggerClass.LogInfo("homepage does not exist - open new", "UserAndRights");
                        try
                        {
                            page.Navigation.InsertPageBefore(new MainSearchPage(dependencyContainer), page);
                            page.Navigation.PopAsync();
                        }
                        catch (Exception)
                        {
                            page.Navigation.PushAsync(new MainSearchPage(dependencyContainer));
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Pure flag check with no navigation: true when either the full or the light login flag is
        /// set.
        /// </summary>
        public static bool CheckForInAppLoginStatus()
        {
            if (App.CurrentUser.IsLoggedIn == true || App.CurrentUser.IsLightLoggedIn == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns true only for an already logged in user (full or light) and then shows or pops
        /// as asked; otherwise returns false and opens a light-login page. Navigation runs queued
        /// on the main thread, so it may happen after the result is returned.
        /// Without a page and without pop, a logged-in user stays where he is.
        /// </summary>
        public static async Task<bool> CheckForInAppLoginStatus(DependencyContainer dependencyContainer, INavigation navigtion, Page page = null, bool pop = false, Page beforePage = null)
        {
            // Stays false unless one of the login flags is set.
            bool result = false;
            // These three values are read but the checks below read the stored values again.
            string username = Preferences.Get("LastUsedUserName", "");
            string password = SharedPreferences.LastUsedPassword;
            int type = Preferences.Get("LightUserType", -1);

            if (App.CurrentUser.IsLoggedIn == true || App.CurrentUser.IsLightLoggedIn == true)
            {
                result = true;
                if (page != null)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (pop)
                        {
                            // The new page goes below beforePage and the top page is popped, so
                            // page replaces beforePage when beforePage is the page on top.
                            navigtion.InsertPageBefore(page, beforePage);
                            navigtion.PopAsync();
                        }
                        else
                        {
                            navigtion.PushAsync(page);
                        }
                    });
                }
                else if (pop == true)
                {
                    // Without a page, pop just leaves the current page.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        navigtion.PopAsync();
                    });
                }
            }
            else
            {
                result = false;
                // A stored light user type of 0 or more together with a non-empty stored name and
                // password opens LoginLightNotFirstLogin; anything else, such as the -1 left by a
                // full login, opens the tabbed light-login page.
                if (Preferences.Get("LightUserType", -1) > -1 && Preferences.Get("LastUsedUserName", "") != "" &&
                    SharedPreferences.LastUsedPassword != "")
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The requested page is passed to the light-login page instead of being
                        // shown now.
                        navigtion.PushAsync(new LoginLightNotFirstLogin(dependencyContainer, page));
                    });
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        navigtion.PushAsync(new LoginLightPageTabbed(dependencyContainer, page));
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// Records a light login: the given username fills both Name and Username and the light
        /// flag is set, so the flag checks above return true afterwards.
        /// </summary>
        public static void SetInAppLoginStatus(string username, string password, int type)
        {
            App.CurrentUser.Name = username;
            App.CurrentUser.Username = username;
            App.CurrentUser.IsLightLoggedIn = true;
            App.CurrentUser.LightUserType = type;

            // Persisting these values lets a later check choose LoginLightNotFirstLogin when type
            // is 0 or more.
            SharedPreferences.LastUsedUserName = username;
            SharedPreferences.LastUsedPassword = password;
            Preferences.Set("LightUserType", type);
        }
    }
}
