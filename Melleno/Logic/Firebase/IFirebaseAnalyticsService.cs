/*
 * Logs analytics events with no parameter, with one named parameter or with a dictionary of them,
 * and sets the user id and current screen.
 */
using System.Collections.Generic;

namespace Melleno.Logic.Firebase
{
    public interface IFirebaseAnalyticsService
    {
        void LogEvent(string eventId);
        void LogEvent(string eventId, string paramName, string value);
        void LogEvent(string eventId, IDictionary<string, string> parameters);
        void SetUserId(string userId);
        void SetCurrentScreen(string screenName);
    }
}
