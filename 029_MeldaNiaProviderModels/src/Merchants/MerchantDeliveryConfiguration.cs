/*
 * Delivery settings nested in GetMerchantResponse: a tracking flag, area rules, service options,
 * timing and fees. GetMerchantDeliveryResponse carries the same five properties as a standalone
 * response.
 */
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Merchants
{
    public class MerchantDeliveryConfiguration
    {
        public bool DeliverymanTrackingEnabled { get; set; }
        
        public MerchantDeliveryAreaConfiguration DeliveryArea { get; set; }
        
        public MerchantDeliveryOptionsConfiguration DeliveryOptions { get; set; }
        
        public MerchantDeliveryTimmingConfiguration DeliveryTimming { get; set; }

        public IList<MerchantDeliveryFeeConfiguration> DeliveryFees { get; set; }
    }
}
