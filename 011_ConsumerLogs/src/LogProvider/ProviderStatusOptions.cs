/*
 * Status values for log provider operations.
 */
namespace Consumer.Logs.LogProvider
{
    public enum ProviderStatusOptions
    {
        None,
        Success,
        PreparationError,
        ClearError,
        Error,
        NotRunning,

        /// <summary>
        /// These aliases share underlying values, so Ready, Running and Success compare equal.
        /// </summary>
        Ready = Success,
        Running = Success,
        Fail = PreparationError,
    }
}
