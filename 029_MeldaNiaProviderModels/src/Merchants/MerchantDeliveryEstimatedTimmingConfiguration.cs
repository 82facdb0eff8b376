/*
 * Minimum and maximum estimated delivery times plus a text description; both the fee and the
 * timing configurations nest this.
 */
namespace MeldaNia.Provider.Models.Merchants
{
    public class MerchantDeliveryEstimatedTimmingConfiguration
    {
        public int EstimatedMinimumDeliveryTime { get; set; }
        
        public int EstimatedMaximumDeliveryTime { get; set; }
        
        public string EstimatedDeliveryTimeDescription { get; set; }
    }
}
