/*
 * Carries the status and message that the provider's prepare and clear operations return.
 */
namespace Consumer.Logs.LogProvider
{
    public class LogProviderInfo
    {
        public ProviderStatusOptions StatusOption { get; set; }
        public string Message { get; set; }
    }
}
