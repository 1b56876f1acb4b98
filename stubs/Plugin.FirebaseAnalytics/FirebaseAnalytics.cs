// Stand-in for the Plugin.FirebaseAnalytics package (usage statistics sent to Firebase), holding
// only the members Melleno calls (Logic/Firebase/Analytics.cs). Nothing is sent anywhere: each call
// is recorded in FirebaseAnalyticsImplementation.Calls and nothing else happens.
using System.Collections.Generic;
using System.Linq;

namespace Plugin.FirebaseAnalytics
{
    public static class EventName
    {
        public const string SelectContent = "select_content";
    }

    public class Parameter
    {
        public Parameter(string key, string value)
        {
            Key = key;
            Value = value;
        }

        internal string Key { get; }
        internal string Value { get; }
    }

    public static class CrossFirebaseAnalytics
    {
        public static FirebaseAnalyticsImplementation Current { get; } = new FirebaseAnalyticsImplementation();
    }

    public class FirebaseAnalyticsImplementation
    {
        /// <summary>
        /// Every call received, in order, e.g. "LogEvent select_content id=5".
        /// </summary>
        public static readonly List<string> Calls = new List<string>();

        public void LogEvent(string name, params Parameter[] parameters)
        {
            Record("LogEvent " + name + string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value)));
        }

        public void SetUserId(string userId)
        {
            Record("SetUserId " + userId);
        }

        public void SetCurrentScreen(string screenName, string screenClass)
        {
            Record("SetCurrentScreen " + screenName + " " + screenClass);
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
