/*
 * One integration event: provider, status type, optional internal order id, message, external
 * order id and a processed flag.
 */
using DeliveryIntegration.Domain.Enumerators;

namespace DeliveryIntegration.Domain.Models
{
    public class EventoModel
    {
        public bool Processed { get; set; }
        public int ProviderId { get; set; }
        public StatusOrderIntegration Type { get; set; }
        public int? OrderIntegrationId { get; set; }
        public string Message { get; set; }
        public string ExternalOrderId { get; set; }
    }
}
