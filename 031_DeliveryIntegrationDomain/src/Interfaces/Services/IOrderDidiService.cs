/*
 * Contract for the 99Food order flow. ReceberEventosAsync polls events as EventoModel items.
 * Status changes and cancellations address an order by its local orderIntegrationID.
 * ListaCodigosCancelamentos supplies the cancellation types.
 */
using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Domain.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    /// <summary>
    /// 99Food orders: event polling, status changes and cancellation.
    /// </summary>
    public interface IOrderDidiService
    {
        Task<ListResponse<EventoModel>> ReceberEventosAsync();
        Task<IExecutionResponse> AlterarStatusPedidoAsync(int orderIntegrationID, OrderStatusChangeParam param);
        Task<IExecutionResponse> CancelarPedidoAsync(int orderIntegrationID, int motivoid, string motivo);
        List<CancellationType> ListaCodigosCancelamentos();
    }
}
