/*
 * Plain log record implementing ILogEntry: occurrence time, status, source, message, exception
 * text and user, all freely settable with no validation.
 */
using System;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;

namespace Consumer.Logs.Common
{
    public class LogEntry : ILogEntry
    {
        public DateTime OccurredAt { get; set; }
        public EntryStatus Status { get; set; }
        public string Source { get; set; }
        public string Message { get; set; }
        public string ExceptionMessage { get; set; }
        public string User { get; set; }
    }
}
