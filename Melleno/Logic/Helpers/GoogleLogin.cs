/*
 * Runs an interactive Google sign-in through the Google client plugin and reports whether it
 * completed. Any existing session is logged out first. A one-shot OnLogin handler records success
 * or shows a failure alert, and the method returns the flag after LoginAsync finishes.
 */
using System;
using System.Threading.Tasks;
using Plugin.GoogleClient;
using Plugin.GoogleClient.Shared;

namespace Melleno.Logic.Helpers
{
    public class GoogleLogin
    {
        public static IGoogleClientManager _googleService = CrossGoogleClient.Current;

        public static async Task<bool> LoginGoogleAsync()
        {
            bool result = false;
            try
            {
                if (_googleService.IsLoggedIn)
                {
                    _googleService.Logout();
                }

                // Declared as null first so the lambda can refer to itself and unsubscribe after
                // one result, which keeps handlers from piling up across repeated logins.
                EventHandler<GoogleClientResultEventArgs<GoogleUser>> userLoginDelegate = null;

                #region GoogleAuthentications

                userLoginDelegate = async (object sender, GoogleClientResultEventArgs<GoogleUser> e) =>
                {
                    // Only Completed sets the result; Canceled, Unauthorized and Error all show
                    // the same login-failed alert.
                    switch (e.Status)
                    {
                        case GoogleActionStatus.Completed:
                            result = true;
                            break;
                        case GoogleActionStatus.Canceled:
                            await ShowAlert.DisplayAlert(Resx.AppResources.GoogleAuthentication, Resx.AppResources.LoginFailed, "OK", false);
                            break;
                        case GoogleActionStatus.Unauthorized:
                            await ShowAlert.DisplayAlert(Resx.AppResources.GoogleAuthentication, Resx.AppResources.LoginFailed, "OK", false);
                            break;
                        case GoogleActionStatus.Error:
                            await ShowAlert.DisplayAlert(Resx.AppResources.GoogleAuthentication, Resx.AppResources.LoginFailed, "OK", false);
                            break;
                    }

                    _googleService.OnLogin -= userLoginDelegate;
                };

                #endregion

                _googleService.OnLogin += userLoginDelegate;
                await _googleService.LoginAsync();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                await ShowAlert.DisplayAlert(Resx.AppResources.GoogleAuthentication, Resx.AppResources.LoginFailed, "OK", false);
            }

            // True only if the Completed status was handled before this point; a thrown exception
            // shows the alert and leaves the flag false unless it was already set.
            return result;
        }
    }
}
