/*
 * Holds a delivery address with its coordinates. The properties are lowercase and carry no
 * JsonPropertyName, so under default serializer settings the JSON keys match the property names
 * exactly as written.
 */
namespace DeliveryIntegration.Service.Ifood.Models.Request
{
    public class DeliveryAddress
    {
        public string postalCode { get; set; }
        public string streetNumber { get; set; }
        public string streetName { get; set; }
        public string complement { get; set; }
        public string neighborhood { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string country { get; set; }
        public string reference { get; set; }
        public Coordinates coordinates { get; set; }
    }
}
