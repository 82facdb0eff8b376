/*
 * Holds a latitude and longitude pair as double values for requests.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Request
{
    public class Coordinates
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
    }
}
