/*
 * Builds an EventoModel from a NewEventsResponse for one provider and status. Two overloads record
 * a processed event, with or without an order integration id. The third records an unprocessed
 * event that carries the exception message.
 */
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using DeliveryIntegration.Domain.Models.Responses;

namespace DeliveryIntegration.Infra.CrossCutting.Extensions
{
    public static class EventoModelExtension
    {
        public static EventoModel Criar(this NewEventsResponse self, short providerId, StatusOrderIntegration status) =>
            new EventoModel
            {
                Processed = true,
                ExternalOrderId = self?.orderId,
                ProviderId = providerId,
                Type = status,
                OrderIntegrationId = null
            };

        /// <summary>
        /// Same as the overload above except that OrderIntegrationId takes the given value, which
        /// may be null.
        /// </summary>
        public static EventoModel Criar(this NewEventsResponse self, short providerId, StatusOrderIntegration status, int? orderID) =>
            new EventoModel
            {
                Processed = true,
                ExternalOrderId = self?.orderId,
                ProviderId = providerId,
                Type = status,
                OrderIntegrationId = orderID
            };

        /// <summary>
        /// Marks the event as not processed and stores ex.Message. A null self or ex leaves
        /// ExternalOrderId or Message null, and OrderIntegrationId is not set.
        /// </summary>
        public static EventoModel Criar(this NewEventsResponse self, short providerId, StatusOrderIntegration status, System.Exception ex) =>
            new EventoModel
            {
                Processed = false,
                ExternalOrderId = self?.orderId,
                ProviderId = providerId,
                Type = status,
                Message = ex?.Message
            };
    }
}
