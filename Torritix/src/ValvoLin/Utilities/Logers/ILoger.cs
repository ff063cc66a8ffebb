/*
 * Logs exceptions and messages under a tag, with optional extra key-value info. Exceptions go
 * through LogException, LogExceptionSync or a Task-returning method. The first two take sendNow,
 * which defaults to true. Flush and Init are also declared.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ValvoLin.Utilities.Logers;

namespace ValvoLin.Utilities.Logers
{
    public interface ILoger
    {
        void LogException(string tag, Exception ex,bool sendNow = true, Dictionary<string, string> extraInfo = null);

        void LogExceptionSync(string tag, Exception ex, bool sendNow =true, Dictionary<string, string> extraInfo = null);

        void LogMessage(string tag, string message, Dictionary<string, string> extraInfo = null);

        Task LogExceptionAsync(string tag, Exception ex, Dictionary<string, string> extraInfo = null);

        Task LogMessageAsync(string tag, string message, Dictionary<string, string> extraInfo = null);

        void Flush();

        void Init();
    }
}
