/*
 * Pairs a safe-delivery score, kept as a string, with its rule flags.
 */
using DeliveryIntegration.Domain.Models.Responses;

namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    public class SafeDeliveryResponse
    {
        public string score { get; set; }
        public SafeDeliveryRulesResponse rules { get; set; }
    }
}
