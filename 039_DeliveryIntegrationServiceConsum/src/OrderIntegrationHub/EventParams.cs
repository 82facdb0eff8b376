/*
 * Parameters posted to the order hub. GetEventsParam picks a provider and a store, and
 * ConfirmEventParam also names the event to confirm. ProviderEnum holds the hub's provider
 * numbers.
 */
namespace DeliveryIntegration.Service.OrderIntegrationHub.Models.Events
{
    public class GetEventsParam
    {
        public int ProviderID { get; set; }
        public string MerchantID { get; set; }
    }

    public class ConfirmEventParam
    {
        public int ProviderID { get; set; }
        public string MerchantID { get; set; }
        public string EventID { get; set; }
    }
}

namespace DeliveryIntegration.Service.OrderIntegrationHub.Models.Shared
{
    /// <summary>
    /// Marketplaces as the hub numbers them.
    /// </summary>
    public enum ProviderEnum
    {
        didi = 9
    }
}
