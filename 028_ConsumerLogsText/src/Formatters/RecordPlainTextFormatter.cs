/*
 * Turns one log entry into a single line of fields, each ended by ";": timestamp, status, source,
 * message, exception detail and user. A null source, message or user leaves its field empty.
 * Transform ignores its input and returns a new empty LogEntry.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.Logs.Common;
using CALVONO.Common.Extensions;
using System;
using System.Text;

namespace Consumer.Logs.Text.Formatters
{
    public class RecordPlainTextFormatter : ILogFormatter<string>
    {
        public string Format(EntryStatus status, string? source, string? message, Exception? exception, string? user)
        {
            var exceptioFormatted = "";
            if (exception != null)
            {
                exceptioFormatted = exception.RetornaExcecaoDetalhadaComInner();
            }
            var sb = new StringBuilder();
            // The timestamp comes first at a fixed length, because the provider's status filter
            // skips that many characters and expects ";status;" to follow.
            sb.Append(DateTime.Now.ToStringUniversal() + ";");
            sb.Append(string.Format("{0};", status));
            sb.Append(source + ";");
            sb.Append(message + ";");
            sb.Append(exceptioFormatted + ";");
            sb.Append(user + ";");

            return sb.ToString();
        }

        public ILogEntry Transform(string source)
        {
            return new LogEntry();
        }
    }
}
