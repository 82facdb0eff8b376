/*
 * Lets a hub service carry settable DbAccessSettings and an IServiceFactory, besides what
 * ILoggable requires.
 */
using Consumer.CommonObjects.Logging;

namespace Consumer.ServiceAbstractions.Services
{
    public interface IHubService : ILoggable
    {
        DbAccessSettings DbSettings { get; set; }

        IServiceFactory Factory { get; set; }
    }
}
