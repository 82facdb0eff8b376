/*
 * Converts the LiteDB records returned by LiteDbLogProvider.Select into LogEntry objects, so
 * callers receive ILogEntry values instead of storage records. The date range, row count and
 * optional status go unchanged to Select. A failed select is rethrown as ResponseException and
 * caught at the end of the method, so every outcome comes back as a ListResponse and none escapes
 * as an exception.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Logs.Common;
using CALVONO.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Logs.LiteDb
{
    public static class LiteDbExtensions
    {
        public static ListResponse<ILogEntry> SelectLogRecordsLogs(this LiteDbLogProvider self, DateTime start, DateTime end, int rowCount, EntryStatus? status)
        {
            ListResponse<ILogEntry> resp = null;
            List<ILogEntry> result = new List<ILogEntry>();

            try
            {
                var respSelect = self.Select(start, end, rowCount, status);
                // The failed response becomes an exception only so that it reaches the shared
                // catch, which repackages it as a failed ListResponse.
                if (!respSelect.Success)
                    throw new ResponseException(respSelect);

                // A null Model produces an empty, successful list, not a failure.
                if(respSelect.Model != null)
                {
                    foreach (var logRecord in respSelect.Model)
                    {
                        // Only six fields are copied, so the record's ID and the nullable
                        // OcccuredAt are dropped.
                        result.Add(new LogEntry
                        {
                            OccurredAt = logRecord.OccurredAt,
                            Status = logRecord.Status,
                            Source = logRecord.Source,
                            Message = logRecord.Message,
                            ExceptionMessage = logRecord.ExceptionMessage,
                            User = logRecord.User
                        });
                    }
                }

                resp = new ListResponse<ILogEntry>(result);
            }
            catch (Exception ex)
            {
                // The catch covers the rethrown Select failure and any error raised while mapping.
                resp = new ListResponse<ILogEntry>(false, ex.GetInnerMostExceptionMessage());
            }

            return resp;
        }
    }
}
