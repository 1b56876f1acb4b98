using Melleno.Resx;
using Xamarin.Forms;

namespace Melleno.Logic.Helpers
{
    /// <summary>
    /// Checks the valid flag the server puts on its answers.
    /// </summary>
    public static class ValidResponseChecker
    {
        /// <summary>
        /// Returns false only when the server marked the answer invalid (valid is false); it then
        /// shows the server's text, or a generic "cannot view" message when the text is empty, and
        /// stops the given busy indicator. A missing flag counts as valid.
        /// </summary>
        public static bool Check(bool? valid, string text, ActivityIndicator busyIndicator = null)
        {
            if (valid != false)
            {
                return true;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                if (text != null && text != "")
                {
                    ShowAlert.DisplayAlert("", text, "OK");
                }
                else
                {
                    ShowAlert.DisplayAlert("", AppResources.YouCannotViewThisPage, "OK");
                }
                if (busyIndicator != null)
                {
                    busyIndicator.IsRunning = false;
                }
            });
            return false;
        }
    }
}
