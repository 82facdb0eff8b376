/*
 * Carries a delivery address, reusing the DeliveryAddress shape, as the single field of an
 * address-change payload.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Request
{
    public class Address: DeliveryAddress
    { 
    }
    public class DeliveryAddressChange
    {
        public Address address { get; set; }
    }

}
