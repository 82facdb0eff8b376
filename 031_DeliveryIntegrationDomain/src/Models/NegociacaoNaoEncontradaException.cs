using System;

namespace DeliveryIntegration.Domain.Models
{
    /// <summary>
    /// Lançada quando uma negociação de cancelamento esperada não foi encontrada
    /// na tabela ORDERINTEGRATIONCANCELLATION.
    /// </summary>
    public class NegociacaoNaoEncontradaException : Exception
    {
        /// <summary>
        /// Kept apart from the message so handlers can act on the order id.
        /// </summary>
        public int OrderIntegrationId { get; }

        public NegociacaoNaoEncontradaException(int orderIntegrationId)
            : base($"Não foi possível encontrar a negociação do pedido (OrderId {orderIntegrationId}) em ORDERINTEGRATIONCANCELLATION.")
        {
            OrderIntegrationId = orderIntegrationId;
        }
    }
}
