using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IClienteIntegracaoRepositorio : IBaseRepositorio<DeliveryIntegration.Domain.Entities.CLIENTEINTEGRACAO>
    {
        /// <summary>
        /// Looks up the integration client by contact code.
        /// </summary>
        DeliveryIntegration.Domain.Entities.CLIENTEINTEGRACAO SearchByCodigoContato(int codContato);
    }
}
