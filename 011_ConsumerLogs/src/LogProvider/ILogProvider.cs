/*
 * Declares the contract for a log store: setting it up, clearing all or older entries, inserting
 * entries and, in the generic form, reading typed entries back.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using System;

namespace Consumer.Logs.LogProvider
{
    public interface ILogProvider
    {
        ILogger Logger { get; }
        SingleResponse<LogProviderInfo> Prepare();
        SingleResponse<LogProviderInfo> ClearData();
        SingleResponse<LogProviderInfo> ClearDataBefore(DateTime start);
        IExecutionResponse Insert(EntryStatus status, string source, string message, Exception exception, string user);
    }

    /// <summary>
    /// Constraining T to ILogEntry lets Select return the same typed entries that formatters
    /// produce.
    /// </summary>
    public interface ILogProvider<T> : ILogProvider where T : ILogEntry
    {
        ListResponse<T> Select(DateTime start, DateTime end, int rowCount, EntryStatus? status);
    }
}
