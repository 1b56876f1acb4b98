// Stand-in for the OneSignal package (push notifications), holding only the members Melleno calls
// (App.xaml.cs). Nothing is sent anywhere and no notification arrives: each call is recorded in
// OneSignal.Calls and nothing else happens.
using System.Collections.Generic;

namespace Com.OneSignal
{
    public class OneSignal
    {
        /// <summary>
        /// Every call received, in order, e.g. "Initialize appId".
        /// </summary>
        public static readonly List<string> Calls = new List<string>();

        public static OneSignal Default { get; } = new OneSignal();

        public void Initialize(string appId)
        {
            Record("Initialize " + appId);
        }

        public void PromptForPushNotificationsWithUserResponse()
        {
            Record("PromptForPushNotificationsWithUserResponse");
        }

        private static void Record(string call)
        {
            lock (Calls)
            {
                Calls.Add(call);
            }
        }
    }
}
