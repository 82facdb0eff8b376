/*
 * Groups the merchant fee and delivery address of an order request.
 */
namespace DeliveryIntegration.Service.Ifood.Models.Request
{
    public class Delivery
    {
        public double merchantFee { get; set; }
        public DeliveryAddress deliveryAddress { get; set; }
    }
}
