/*
 * Holds the id and tracking URL returned for a shipping order.
 */
namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    public class ShippingOrderResponse
    {
        public string id { get; set; }
        public string trackingUrl { get; set; }
    }
}
