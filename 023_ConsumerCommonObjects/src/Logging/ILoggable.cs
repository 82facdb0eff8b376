/*
 * Marks a type that exposes a settable ILogger for writing log entries.
 */
namespace Consumer.CommonObjects.Logging
{
    public interface ILoggable
    {
        ILogger Logger { get; set; }
    }
}
