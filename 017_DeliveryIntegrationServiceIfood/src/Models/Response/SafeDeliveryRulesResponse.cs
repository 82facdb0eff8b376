/*
 * Holds the boolean rule flags that go with a safe-delivery score: customer address confirmation
 * and change requests, customer phone checks, and the merchant's approval or denial of an address
 * change.
 */
using DeliveryIntegration.Domain.Models.Responses;

namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    public class SafeDeliveryRulesResponse
    {
        public bool customer_address_change_requested { get; set; }
        public bool customer_address_confirmed { get; set; }
        public bool customer_phone_is_fixed { get; set; }
        public bool customer_phone_valid { get; set; }
        public bool merchant_address_change_approved { get; set; }
        public bool merchant_address_change_denied { get; set; }
    }

}
