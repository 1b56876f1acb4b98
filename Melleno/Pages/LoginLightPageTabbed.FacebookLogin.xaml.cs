/*
 * Signs the user in through Facebook as part of the login page. The Facebook profile's email and
 * id are passed to the app's purchase-login API, and on success the login is stored and handed to
 * LoginHelper for navigation. The API call runs as a background task that is not awaited, so its
 * failures are shown from inside that task rather than by the handler's outer catch.
 */
using Melleno.Logic.Helpers;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melleno.Resx;
using Plugin.FacebookClient;
using Newtonsoft.Json;
using Melleno.Models.ApiModels;
using Plugin.GoogleClient;
using Plugin.GoogleClient.Shared;

namespace Melleno.Pages
{
    public partial class LoginLightPageTabbed : ContentPage
    {
        private async void LoginWithFacebookClicked(object sender, EventArgs e)
        {
            //if login button is disabled do nothing 
            if (LoginBusyIndicator.IsRunning ||
               RegisterBusyIndicator.IsRunning ||
               GoogleBusyIndicator.IsRunning)
                return;
            try
            {
                //try to login with facebook
                var userdata = await CrossFacebookClient.Current.RequestUserDataAsync(new string[] { "email", "id" }, new string[] { "email", "public_profile" });
                //if user closed popup then userdata is null, then dont do anything
                if (userdata == null)
                {
                    return;
                }
                // Only Completed is handled; any other status ends the handler with no message.
                switch (userdata.Status)
                {
                    case FacebookActionStatus.Completed:
                        {
                            var facebookProfile = await Task.Run(() =>
                            {
                                // The JSON in userdata.Data is turned into a FacebookProfile off
                                // the UI thread.
                                return JsonConvert.DeserializeObject<FacebookProfile>(userdata.Data);
                            });
                            Task.Factory.StartNew(async () =>
                            {
                                try
                                {
                                    // The profile's email goes in the email field and the Facebook
                                    // id in the password field, with the type marking this as a
                                    // Facebook login.
                                    var apiresult = await _dependencyContainer.Client.PurchaseLogin(new PurchaseLoginRequest
                                    {
                                        email = facebookProfile.email,
                                        password = facebookProfile.id,
                                        type = (int)LoginType.Facebook
                                    });
                                    if (apiresult.Response != null && apiresult.Response.success)
                                    {
                                        // A false result from the checker stops the login before
                                        // any status is saved.
                                        if (!ValidResponseChecker.Check(apiresult.Response.valid, apiresult.Response.text, null))
                                            return;

                                        // The status must be saved before CheckForInAppLoginStatus
                                        // runs, since that call is passed no credentials.
                                        LoginHelper.SetInAppLoginStatus(facebookProfile.email, facebookProfile.id, (int)LoginType.Facebook);
                                        await LoginHelper.CheckForInAppLoginStatus(_dependencyContainer, Navigation, _targetPage, true, this);
                                    }
                                    else if (apiresult.Response != null && apiresult.Response.error != null)
                                    {
                                        // Alerts from this background task are marshalled to the
                                        // main thread.
                                        Device.BeginInvokeOnMainThread(() =>
                                        {
                                            ShowAlert.DisplayAlert(AppResources.LoginFailed, apiresult.Response.error, "OK", false);
                                        });
                                    }
                                }
                                catch (Exception)
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        ShowAlert.DisplayAlert("", AppResources.LoginFailed, "OK", true);
                                    });
                                }
                            });

                            break;
                        }
                }


            }
            catch (Exception)
            {
                // This catches failures from the Facebook request and from deserialization, but
                // not from the background login task.
                ShowAlert.DisplayAlert("", AppResources.LoginFailed, "OK", true);
            }
        }

    }
}
