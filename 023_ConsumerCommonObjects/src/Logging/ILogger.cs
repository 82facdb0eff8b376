/*
 * Contract for writing one log entry from status, source, message, exception and user.
 */
using System;

namespace Consumer.CommonObjects.Logging
{
    public interface ILogger
    {
        void WriteLog(EntryStatus status, string source, string message, Exception exception, string user);
    }
}
