/*
 * Minimum and maximum delivery times and average preparation time as integers, plus a nested
 * estimated timing block.
 */
namespace MeldaNia.Provider.Models.Merchants
{
    public class MerchantDeliveryTimmingConfiguration
    {
        public int MinimumDeliveryTime { get; set; }
        
        public int MaximumDeliveryTime { get; set; }
        
        public int AveragePreparationTime { get; set; }
        
        public MerchantDeliveryEstimatedTimmingConfiguration EstimatedTimming { get; set; }
    }
}
