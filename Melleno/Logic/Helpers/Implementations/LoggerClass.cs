/*
 * Records error text tagged with the caller's method name, file name and line, which the compiler
 * fills in through caller-info attributes. When the "LogToList" preference is on, each error is
 * kept in an in-memory list that GetLogList exposes, and a "ShowLogPage" message is sent so a
 * subscribed page can show it.
 */
namespace Melleno.Logic.Helpers.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;

    using Melleno.Logic.Helpers.Interfaces;

    using Xamarin.Essentials;
    using Xamarin.Forms;

    /// <summary>Logger class</summary>
    public class LoggerClass : ILoggerClass
    {
        /// <summary>
        /// Entries are added only by LogError, and only while the LogToList preference is on.
        /// </summary>
        private List<string> logs = new List<string>();

        /// <summary>Log error</summary>
        /// <param name="logText">Log text</param>
        /// <param name="memberName">Method name</param>
        /// <param name="sourceFilePath">File name</param>
        /// <param name="sourceLineNumber">Line number</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogError(string logText, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            var logMsg = $"MethodName: {memberName} in File: {Path.GetFileName(sourceFilePath)} on Line: {sourceLineNumber}";
            // Any exception here, including one from sending the message, is swallowed, so logging
            // never throws back into the caller.
            try
            {
                // Preferences.Get returns the false default when the key is unset, so listing is
                // off until the preference is saved.
                if (Preferences.Get("LogToList", false))
                {
                    // Each entry is wrapped in newlines so entries read as separate blocks when
                    // joined.
                    var log = "";
                    log += Environment.NewLine;
                    log += logMsg + " " + logText;
                    log += Environment.NewLine;
                    this.logs.Add(log);
                    // The static CompanyPage.myCompanyPage is the sender, so subscribers to
                    // "ShowLogPage" for that sender type are notified after each stored entry.
                    MessagingCenter.Send(Pages.Company.CompanyPage.myCompanyPage, "ShowLogPage");
                }
            }
            catch (Exception)
            {
            }

            try
            {
                var ex = new Exception(Environment.NewLine + logMsg + " " + logText + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Log info</summary>
        /// <param name="logText">Log text</param>
        /// <param name="memberName">Method name</param>
        /// <param name="sourceFilePath">File name</param>
        /// <param name="sourceLineNumber">Line number</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogInfo(string logText, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            var logMsg = $"{memberName} - {Path.GetFileName(sourceFilePath)}({sourceLineNumber})";
        }

        /// <summary>Get log list</summary>
        /// <returns>List<string></returns>
        public List<string> GetLogList()
        {
            // Returns the field itself, not a copy, so callers see later entries and any change
            // they make alters this logger's list.
            return this.logs;
        }
    }
}
