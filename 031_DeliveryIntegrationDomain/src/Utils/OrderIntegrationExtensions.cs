using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using System;

namespace DeliveryIntegration.Domain.Utils
{
    public static class OrderIntegrationExtensions
    {

        /// <summary>
        /// Usado em pontos onde vamos tentar fazer aceite automático do pedido.
        /// 
        /// A ideia é dar um tempo de 3 minutos para que o cliente que acabou de fazer o pedido possa fazer algum
        /// ajuste, caso precise, antes de aceitar o pedido automaticamente.
        /// </summary>
        public static readonly TimeSpan IdadeMinimaParaBaixaAutomatica = TimeSpan.FromMinutes(3);
        /// <summary>
        /// True only when the order, its JSON holder and PROCESSEDJSON all exist and the text is
        /// not blank.
        /// </summary>
        public static bool PossuiPayload(this OrderIntegration orderIntegration)
        {
            return !string.IsNullOrWhiteSpace(orderIntegration?.JSON?.PROCESSEDJSON);
        }

        /// <summary>
        /// An order qualifies for automatic acceptance only once its last update is at least
        /// IdadeMinimaParaBaixaAutomatica old.
        /// </summary>
        public static bool PodeReceberBaixaAutomatica(this OrderIntegration orderIntegration)
        {
            // sem data de atualiza com não dá pra ver se tinha horário limite
            if (orderIntegration?.UPDATEDAT == null)
            {
                // With no update time, the age cannot be measured, so automatic acceptance is
                // refused.
                return false;
            }

            // Uses local time, so UPDATEDAT must also be stored in local time; e.g. updated 10:00
            // qualifies from 10:03 on.
            return DateTime.Now - orderIntegration.UPDATEDAT.Value >= IdadeMinimaParaBaixaAutomatica;
        }
    }
}
