/*
 * Declares info and error logging plus access to collected entries as a list of strings. Because
 * of the caller-info attributes, the compiler fills in the calling member, its source file and its
 * position whenever those arguments are omitted, so callers pass only the text.
 */
using System.Collections.Generic;

namespace Melleno.Logic.Helpers.Interfaces
{
    public interface ILoggerClass
    {
        void LogError(string logText, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0);
        void LogInfo(string logText, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "", [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0);
        List<string> GetLogList();
    }
}
