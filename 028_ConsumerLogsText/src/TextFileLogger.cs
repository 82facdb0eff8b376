/*
 * Exposes a provider as an ILogger. WriteLog sends each entry to the provider's Insert and turns a
 * failed write into an exception instead of a returned response.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.Utils.Extensions.Responses;
using System;

namespace Consumer.Logs.Text
{
    public class TextFileLogger : ILogger
    {
        public TextFileLogProvider Provider { get; private set; }
        public TextFileLogger(TextFileLogProvider provider)
        {
            Provider = provider;
        }
        public void WriteLog(EntryStatus status, string source, string message, Exception exception, string? user)
        {
            Provider.Insert(status, source, message, exception, user).ThrowWhenFalse();
        }
    }
}
