/*
 * Narrower client contract that exposes only ManagerSettings and ITecnoSpeedManagerService, the
 * same two members IManagerClient also declares.
 */
using Consumer.Manager.Provider.Services;

namespace Consumer.Manager.Provider
{
    public interface ITecnoSpeedManagerClient
    {
        ManagerSettings Settings { get; }
        ITecnoSpeedManagerService TecnoSpeedManager { get; }
    }
}
