// Stand-in for the Microsoft.AppCenter and Microsoft.AppCenter.Crashes packages (crash reports sent
// to App Center), holding only the members Melleno calls (App.xaml.cs, Views/Company/Cegelemzes.3).
// Nothing is sent anywhere: each call is recorded in AppCenter.Calls and nothing else happens.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// Every call received, in order, e.g. "Start secret Crashes".
        /// </summary>
        public static readonly List<string> Calls = new List<string>();

        public static void Start(string appSecret, params Type[] services)
        {
            Record("Start " + appSecret + string.Concat(services.Select(s => " " + s.Name)));
        }

        internal static void Record(string call)
        {
            lock (Calls)
            {
                Calls.Add(call);
            }
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception)
        {
            AppCenter.Record("TrackError " + exception);
        }
    }
}
