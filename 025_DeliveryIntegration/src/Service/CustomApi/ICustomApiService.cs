/*
 * Declares the operations on a configurable third-party order API. Incoming events arrive as
 * EventoModel lists. Status changes go out by integration order id with an OrderStatusChangeParam,
 * and cancellations go out by that id with a text reason.
 */
using Consumer.CommonObjects.Responses;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.CustomApi;
using System.Threading.Tasks;

namespace DeliveryIntegration.Service.CustomApi
{
    /// <summary>
    /// Orders of a third-party API configured in DELIVERYHUBCONFIG; SetProvider chooses which one.
    /// </summary>
    public interface ICustomApiService
    {
        void SetProvider(CustomApiProvider provider);
        void SetProvider(CustomApiProvider provider, DeliveryCustomApiConfig config);
        Task<ListResponse<EventoModel>> ReceberEventosAsync();
        Task<IExecutionResponse> AlterarStatusPedidoAsync(int orderIntegrationID, OrderStatusChangeParam param);
        Task<IExecutionResponse> CancelarPedidoAsync(int orderIntegrationID, string motivo);
    }
}
