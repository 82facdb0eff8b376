/*
 * Holds the changeFor amount of a cash payment method in requests.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Request
{
    public class Cash
    {
        public double changeFor { get; set; }
    }
}
