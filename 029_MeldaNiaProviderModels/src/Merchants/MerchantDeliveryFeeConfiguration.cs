/*
 * One delivery fee option with a string Id, an int ExternalId, a name, a price, delivery minutes
 * and its own estimated timing block.
 */
namespace MeldaNia.Provider.Models.Merchants
{
    public class MerchantDeliveryFeeConfiguration
    {
        public string Id { get; set; }
        
        public int ExternalId { get; set; }
        
        public string Name { get; set; }
        
        public decimal Price { get; set; }
        
        public int DeliveryTimeMinutes { get; set; }
        
        public MerchantDeliveryEstimatedTimmingConfiguration EstimatedTimming { get; set; }
    }
}
