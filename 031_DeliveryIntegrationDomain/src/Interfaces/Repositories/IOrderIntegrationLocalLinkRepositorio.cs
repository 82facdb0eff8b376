/*
 * Link repository that adds a delete keyed by the pair of integration id and local order id.
 */
using DeliveryIntegration.Domain.Entities;

namespace DeliveryIntegration.Domain.Interfaces.Repositories
{
    public interface IOrderIntegrationLocalLinkRepositorio : IBaseRepositorio<OrderIntegrationLocalLink>
    {
        bool Delete(int orderIntegrationId, int localOrderId);
    }
}
