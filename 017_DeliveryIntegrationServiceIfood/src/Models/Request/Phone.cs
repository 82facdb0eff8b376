/*
 * Holds a phone number split into country code, area code and number, all kept as strings.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Request
{
    public class Phone
    {
        public string countryCode { get; set; }
        public string areaCode { get; set; }
        public string number { get; set; }
    }

}
