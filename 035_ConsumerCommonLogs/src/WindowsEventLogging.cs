/*
 * Writes Information or Error entries to the Windows Application event log and prefixes each
 * message with an origin, which defaults to Consumer in the one-argument overloads.
 */
using System;
using System.Diagnostics;

namespace Consumer.Common.Logs
{
    public class WindowsEventLogging
    {
        private const string CONSUMER = "Consumer";

        private static void WriteLogInternal(string source, string message, EventLogEntryType entryType)
        {
            // The origin appears only in the message text, as "origin: message", because the event
            // source is always set to Application. Any exception from opening or writing the log
            // is caught and discarded, so callers never see a logging failure.
            var final = source + ": " + message;
            try
            {
                using (var eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "Application";
                    eventLog.WriteEntry(final, entryType);
                }
            }
            catch (Exception)
            {

            }
        }

        public static void WriteInfo(string message)
        {
            WriteLogInternal(CONSUMER, message, EventLogEntryType.Information);
        }

        public static void WriteInfo(string origem, string message)
        {
            WriteLogInternal(origem, message, EventLogEntryType.Information);
        }

        public static void WriteError(string message)
        {
            WriteLogInternal(CONSUMER, message, EventLogEntryType.Error);
        }

        public static void WriteError(string origem, string message)
        {
            WriteLogInternal(origem, message, EventLogEntryType.Error);
        }
    }
}
