/*
 * Turns non-OK HTTP responses into user-facing error messages sent through MessagingCenter. An
 * unauthorized response asks the main search page to show the login with a permission error, and
 * other failures show a server-communication error. A few URL and status combinations are left
 * silent. Messages go to the main search page when it exists, otherwise to the login page, and
 * nowhere if neither is set.
 */
using System;
using System.Net;
using Melleno.Models.SharedPreferences;
using Xamarin.Essentials;

namespace Melleno.Logic.Helpers
{
    public class HttpStatusChecker : Interfaces.IHttpStatusChecker
    {
        private readonly DependencyContainer _dependencyContainer;
        public HttpStatusChecker(DependencyContainer dependencyContainer)
        {
            _dependencyContainer = dependencyContainer;
        }

        public void CheckHttpStatus(string url, HttpStatusCode status)
        {
            try
            {

                // Any status other than 200, including other success codes, takes the error path.
                if (status != HttpStatusCode.OK)
                {
                    if (status == HttpStatusCode.Unauthorized)
                    {
                        // For URLs containing loginandrights or logout, a 401 raises no message at
                        // all.
                        if (url.Contains("loginandrights"))
                            return;

                        if (url.Contains("logout"))
                            return;

                        if (Pages.MainSearchPage.MyMainSearchPage != null)
                        {
                            Xamarin.Forms.MessagingCenter.Send(Pages.MainSearchPage.MyMainSearchPage, "ShowLoginWithError", Resx.AppResources.NoPermission);
                        }
                        else if (Pages.LoginPage.myLoginPage != null)
                        {
                            Xamarin.Forms.MessagingCenter.Send(Pages.LoginPage.myLoginPage, "ShowError", Resx.AppResources.NoPermission);
                        }
                    }
                    else
                    {
                        // Only BadRequest is silenced for these three URL fragments; any other
                        // error status from them still shows the server error.
                        if (url.Contains("lostpassword") && status == HttpStatusCode.BadRequest)
                            return;

                        if (url.Contains("requestingoffer") && status == HttpStatusCode.BadRequest)
                            return;
                        
                        if (url.Contains("favourites") && status == HttpStatusCode.BadRequest)
                            return;

                        if (Pages.MainSearchPage.MyMainSearchPage != null)
                        {
                            Xamarin.Forms.MessagingCenter.Send(Pages.MainSearchPage.MyMainSearchPage, "ShowError", Resx.AppResources.ErrorDuringServerCommunication);
                        }
                        else if (Pages.LoginPage.myLoginPage != null)
                        {
                            Xamarin.Forms.MessagingCenter.Send(Pages.LoginPage.myLoginPage, "ShowError", Resx.AppResources.ErrorDuringServerCommunication);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // A null url makes Contains throw; that exception and any MessagingCenter failure
                // are logged instead of propagated.
                _dependencyContainer.LoggerClass.LogError(ex.Message);
            }
        }
    }
}
