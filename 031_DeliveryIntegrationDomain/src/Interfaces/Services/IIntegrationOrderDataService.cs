using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using System.Collections.Generic;

namespace DeliveryIntegration.Domain.Interfaces.Services
{
    /// <summary>
    /// Contract for local reads and writes of OrderIntegration records, the links between platform
    /// orders and local orders.
    /// </summary>
    public interface IIntegrationOrderDataService
    {
        /// <summary>
        /// providerId is a short here but an int in IIntegrationOrderService.ReceberEventos, so
        /// callers may need to cast between them.
        /// </summary>
        List<OrderIntegration> ListaOrderIntegration(short providerId, StatusOrderIntegration status);
        List<OrderIntegration> ListarPedidosPendentes(short providerId);
        /// <summary>
        /// Retorna um único registro da tabela OrderIntegration da integração.
        /// </summary>
        /// <param name="id">Chave do registro da </param>
        /// <returns>OrderIntegration</returns>
        OrderIntegration SelectWithIncludes(int id);
        /// <summary>
        /// The SelectPorPedido variants differ only in which related data they load with the
        /// record; choose the lightest one that covers what you need.
        /// </summary>
        OrderIntegration SelectPorPedido(int idPedido);
        OrderIntegration SelectPorPedidoWithProvider(int idPedido);
        OrderIntegration SelectPorPedidoWithEvents(int idPedido);
        OrderIntegration SelectPorPedidoWithFaultItems(int idPedido);
        OrderIntegration SelectPorPedidoWithIncludes(int idPedido);
        /// <summary>
        /// Looks the record up by the platform's own order id, scoped by provider, because the same
        /// original id may repeat across providers.
        /// </summary>
        OrderIntegration SelectWithIncludesPorOriginalId(short providerId, string originalId);
        StatusOrderIntegration ObterUltimoPedidoStatus(int orderIntegrationId);
        /// <summary>
        /// Remove a flag que estava causando falha ao conferir o pedido na tabela OrderIntegration.
        /// </summary>
        /// <param name="orderIntegrationId">Chave do registro na tabela OrderIntegration que será editado</param>
        /// <returns></returns>
        bool ResolverPedido(int orderIntegrationId);
        /// <summary>
        /// Revisa o pedido alterando o status do item para resolvido na tabela OrderIntegrationFaultItem e altera o status da tabela orderintegration caso seja o último item da listagem
        /// </summary>
        /// <param name="idPedido">Chave do pedido que será revisado</param>
        /// <param name="orderIntegrationFaultItemId">Chave do registro problemático na tabela OrderIntegrationFaultItem revisado pelo usuário</param>
        /// <returns></returns>
        bool RevisarFaultItem(int idPedido, int orderIntegrationFaultItemId);
        /// <summary>
        /// Desfaz a confirmação de um pedido e coloca ele na situação de falha para conferência.
        /// </summary>
        /// <param name="localOrderId"></param>
        /// <param name="orderIntegrationId"></param>
        /// <returns></returns>
        bool DesfazerAtendimentoPedido(int localOrderId, int orderIntegrationId);
        /// <summary>
        /// Marks the order as confirmed locally without calling the platform, so the platform's
        /// status is not updated.
        /// </summary>
        bool ConfirmarPedidoSemNotificarProvider(int orderIntegrationId, int localOrderId, int localUserId, string machine);
    }
}
