/*
 * Holds the customer's name and structured phone for an order request.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Request
{
    public class Customer
    {
        public string name { get; set; }
        public Phone phone { get; set; }
    }
}
