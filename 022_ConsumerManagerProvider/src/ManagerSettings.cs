/*
 * Base addresses that the manager and iFood gateway services put before their endpoint paths.
 */
namespace Consumer.Manager.Provider
{
    public class ManagerSettings
    {
        public string ManagerApiAddress { get; set; }

        public string IfoodGatewayApiAddress { get; set; }

        public string TecnoSpeedManagerApiAddress { get; set; }
    }
}
