/*
 * Static wrappers forward analytics calls to the current instance of the Firebase analytics
 * plugin, turning string pairs or dictionaries into Parameter objects on the way. No state is kept
 * here, so the calls can come in any order.
 */
namespace Melleno.Logic.Firebase
{
    using System.Collections.Generic;
    using System.Linq;

    using Plugin.FirebaseAnalytics;

    public class Analytics
    {
        public static void LogEvent(string eventId)
        {
            CrossFirebaseAnalytics.Current.LogEvent(eventId);
        }

        public static void LogEvent(string eventId, string paramName, string value)
        {
            CrossFirebaseAnalytics.Current.LogEvent(eventId, new Parameter(paramName, value));
        }

        public static void SetUserId(string userId)
        {
            CrossFirebaseAnalytics.Current.SetUserId(userId);
        }

        public static void LogEvent(string eventId, IDictionary<string, string> parameters)
        {
            // A null dictionary yields an empty array, so the event is still logged, just without
            // parameters; for example {"screen":"home"} becomes one Parameter("screen","home").
            var eventParameters = parameters?.Select(p => new Parameter(p.Key, p.Value)).ToArray() ?? new Parameter[0];
            CrossFirebaseAnalytics.Current.LogEvent(eventId, eventParameters);
        }

        public static void SetCurrentScreen(string screenName)
        {
            // Every screen is reported with the same fixed screen class string, so only the screen
            // name varies.
            CrossFirebaseAnalytics.Current.SetCurrentScreen(screenName, "screenClass");
        }
    }
}
