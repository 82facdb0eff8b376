/*
 * Bundles a target StatusOrderIntegration value with a reason id, a reason text and a URL.
 */
using DeliveryIntegration.Domain.Enumerators;

namespace DeliveryIntegration.Service.Didi.Models
{
    public class ChangeStatusParam
    {
        public StatusOrderIntegration Status { get; set; }

        public int ReasonId { get; set; }

        public string Reason { get; set; }

        public string Url { get; set; }
    }
}
