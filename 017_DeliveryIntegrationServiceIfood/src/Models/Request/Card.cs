/*
 * Holds the card brand of a payment method in a request.
 */
namespace DeliveryIntegration.Service.Ifood.Models.Request
{

    public class Card
    {
        public string brand { get; set; }
    }
}
