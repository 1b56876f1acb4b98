using System.Threading.Tasks;
using Xamarin.Forms;

namespace Melleno.Logic.Helpers
{
    /// <summary>
    /// Alerts shown on the current main page, so helpers without a page of their own can show
    /// them too.
    /// </summary>
    public static class ShowAlert
    {
        /// <summary>
        /// The answer to the last DisplayQuestion: true before any question, null while one is
        /// open, then true for the OK button and false for the cancel button. Callers poll it.
        /// </summary>
        public static bool? Answer { get; private set; } = true;

        /// <summary>
        /// With flag set, Answer is cleared while the alert is open and set to true once it is
        /// closed, for callers that wait for the alert to be closed.
        /// </summary>
        public static async Task DisplayAlert(string title, string message, string cancel = "OK", bool flag = false)
        {
            if (flag)
            {
                Answer = null;
            }
            await Application.Current.MainPage.DisplayAlert(title, message, cancel);
            if (flag)
            {
                Answer = true;
            }
        }

        /// <summary>
        /// Asks a yes/no question. Answer is cleared before the question is shown; extra, when
        /// given, is shown on its own line under the message.
        /// </summary>
        public static async void DisplayQuestion(string title, string message, string cancelText, string okText, string extra = null)
        {
            Answer = null;
            if (extra != null)
            {
                message = message + "\n" + extra;
            }
            Answer = await Application.Current.MainPage.DisplayAlert(title, message, okText, cancelText);
        }
    }
}
