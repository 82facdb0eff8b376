/*
 * Turns one log entry into a single JSON object holding a timestamp, status name, source, message,
 * exception detail and user, with null text replaced by "". A comma follows each object, so
 * successive lines read as elements of a JSON array. Transform ignores its input and returns a new
 * empty LogEntry.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.Logs.Common;
using Newtonsoft.Json;
using CALVONO.Common.Extensions;
using System;

namespace Consumer.Logs.Text.Formatters
{
    public class RecordJsonFormatter : ILogFormatter<string>
    {
        public string Format(EntryStatus status, string? source, string? message, Exception? exception, string? user)
        {
            var excecao = "";
            if (exception != null)
            {
                excecao = exception.RetornaExcecaoDetalhadaComInner();
            }

            // "data" must stay the first property, because the provider reads each record's
            // timestamp right after the opening {"data":" text.
            var regjson = new
            {
                data = DateTime.Now,
                status = status.ToString(),
                source = source == null ? "" : source,
                message = message == null ? "" : message,
                exception = excecao,
                user = user == null ? "" : user
            };
            var json = JsonConvert.SerializeObject(regjson) + ",";
            return json;
        }

        public ILogEntry Transform(string source)
        {
            return new LogEntry();
        }
    }

}
