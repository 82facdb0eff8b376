/*
 * Contract for turning a marketplace order into a local order model and for recording that order
 * and its later events. CriarPedido takes both the raw OrderDetailsResponse and the PedidoModel
 * that ConverterPedidoIfoodEmPedidoConsumer returns, so conversion comes first. Most event methods
 * are keyed by the marketplace's originalID and eventID. Tracking and address change instead take
 * the polled NewEventsResponse itself and return a plain int.
 */
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Responses;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    /// <summary>
    /// Stages marketplace orders and their events in the ORDERINTEGRATION tables.
    /// </summary>
    public interface IOrderDataService
    {
        PedidoModel ConverterPedidoIfoodEmPedidoConsumer(OrderDetailsResponse orderDetails, int providerId);
        int? CriarPedido(OrderDetailsResponse pedidoIfood, PedidoModel pedidoConsumer, CriarPedidoParam param);
        bool AtualizarStatus(int orderIntegrationID, OrderStatusChangeParam param);
        int? CriarEventoConfirmacao(string originalID, string eventID);
        int? CriarEventoGeral(string originalID, string eventID, StatusOrderIntegration status);
        int? CriarEventoConclusao(string originalID, string eventID);
        int? CriarEventoSolicitacaoCancelamento(string originalID, string eventID);
        int? CriarEventoCancelado(string originalID, string eventID, string details = null);
        int CriarEventoTracking(NewEventsResponse evento, StatusOrderIntegration status, bool isUpdateOrderStatus = false);
        int CriarEventoAlteracaoEndereco(NewEventsResponse evento, StatusOrderIntegration status);
        int? CriarEventoPreparoPedidoIniciado(string originalID, string eventID);
    }
}
