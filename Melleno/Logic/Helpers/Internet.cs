/*
 * Checks network access before HTTP calls. When the device is offline, it sends a no-internet
 * message to the main search page, or otherwise to the login page, and returns false.
 */
using Melleno.Logic.Helpers.Interfaces;
using System;
using Xamarin.Essentials;

namespace Melleno.Logic.Helpers
{
    public class Internet : IInternet
    {
        private readonly DependencyContainer _dependencyContainer;

        public Internet(DependencyContainer dependencyContainer)
        {
            _dependencyContainer = dependencyContainer;
        }
        public bool IsConnected(string url)
        {
            bool result = true;
            try
            {
                // URLs containing messages always pass, so those requests are attempted even
                // offline.
                if (!url.Contains("messages"))
                {
                    var current = Connectivity.NetworkAccess;
                    // Local means no internet route and Unknown is treated as offline too; only
                    // ConstrainedInternet and Internet pass.
                    if (current == NetworkAccess.None || current == NetworkAccess.Local || current == NetworkAccess.Unknown)
                    {
                        result = false;
                        if (Pages.MainSearchPage.MyMainSearchPage != null)
                        {
                            Xamarin.Forms.MessagingCenter.Send(Pages.MainSearchPage.MyMainSearchPage, "ShowError", Resx.AppResources.NoInternetMessage);
                        }
                        else if (Pages.LoginPage.myLoginPage != null)
                        {
                            Xamarin.Forms.MessagingCenter.Send(Pages.LoginPage.myLoginPage, "ShowError", Resx.AppResources.NoInternetMessage);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and the value held so far is returned, which is true
                // unless the offline branch was already reached.
                _dependencyContainer.LoggerClass.LogError(ex.Message);
            }

            return result;
        }
    }
}
