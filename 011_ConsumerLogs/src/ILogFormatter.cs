/*
 * Declares a two-way conversion between raw log arguments and a formatter-specific value T.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using System;

namespace Consumer.Logs
{
    public interface ILogFormatter<T>
    {
        T Format(EntryStatus status, string source, string message, Exception exception, string user);
        ILogEntry Transform(T source);
    }
}
