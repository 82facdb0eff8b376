using Consumer.Manager.Provider.Services;

namespace Consumer.Manager.Provider
{
    /// <summary>
    /// Client that exposes the delivery gateway; note its IfoodGateway property is typed
    /// ITecnoSpeedManagerService.
    /// </summary>
    public interface IIfoodGatewayClient
    {
        ManagerSettings Settings { get; }
        ITecnoSpeedManagerService IfoodGateway { get; }
    }
}
