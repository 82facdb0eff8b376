using Consumer.Manager.Provider.Services;

namespace Consumer.Manager.Provider
{
    /// <summary>
    /// Client that exposes the delivery gateway.
    /// </summary>
    public interface IIfoodGatewayClient
    {
        ManagerSettings Settings { get; }
        IIfoodGatewayService IfoodGateway { get; }
    }
}
