/*
 * Exposes ManagerSettings together with the IManagerService and ITecnoSpeedManagerService
 * instances that callers use.
 */
using Consumer.Manager.Provider.Services;

namespace Consumer.Manager.Provider
{
    public interface IManagerClient
    {
        ManagerSettings Settings { get; }
        IManagerService Manager { get; }
        ITecnoSpeedManagerService TecnoSpeedManager { get; }
    }
}
