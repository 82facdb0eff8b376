namespace DeliveryIntegration.Domain.Observability
{
    /// <summary>
    /// Logs errors and events for the host application.
    /// </summary>
    public interface IObservability
    {
    }
}
