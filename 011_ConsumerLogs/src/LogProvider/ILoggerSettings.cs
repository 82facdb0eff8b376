/*
 * Settings contract for a logger that exposes only a writable Id.
 */
namespace Consumer.Logs.LogProvider
{
    public interface ILoggerSettings
    {
        string Id { get; set; }
    }
}
