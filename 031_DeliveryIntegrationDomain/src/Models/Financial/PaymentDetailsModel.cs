/*
 * Pairs an order id with its PaymentModel.
 */
namespace DeliveryIntegration.Domain.Models.Financial
{
    public class PaymentDetailsModel
    {
        public string OrderId { get; set; }
        public PaymentModel PaymentModel { get; set; }
    }
}
