using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Domain.Enumerators;
using System.Threading.Tasks;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    /// <summary>
    /// Serviço para inicializar os providers de integração.
    /// </summary>
    public interface IIntegrationProviderService
    {
        /// <summary>
        /// forcarAtualizacao set to true makes initialization refresh the provider even if it was
        /// set up before.
        /// </summary>
        Task<IExecutionResponse> InicializarAsync(OrderOriginProvider provider, bool forcarAtualizacao);
    }
}
