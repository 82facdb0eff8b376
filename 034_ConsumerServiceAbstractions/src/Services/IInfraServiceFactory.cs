/*
 * Exposes a logger and creates an IDbService from IUnitOptions.
 */
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions.Services.Geral;

namespace Consumer.ServiceAbstractions.Services
{
    public interface IInfraServiceFactory
    {
        ILogger Logger { get; }

        IDbService CriarDbService(IUnitOptions options);
    }
}
