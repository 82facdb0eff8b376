/*
 * Contract for one log record: when it occurred, its status, source, message, exception text and
 * user.
 */
using System;

namespace Consumer.CommonObjects.Logging
{
    public interface ILogEntry
    {
        DateTime OccurredAt { get; set; }
        EntryStatus Status { get; set; }
        string Source { get; set; }
        string Message { get; set; }
        string ExceptionMessage { get; set; }
        string User { get; set; }
    }
}
