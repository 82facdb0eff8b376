/*
 * A shop entry that failed: it adds a reason text to the inherited shop id and app shop id.
 */
using DeliveryIntegration.Service.Didi.Models.Stores.Requests;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Didi.Models.Stores.Responses
{
    public class ShopInfoFailureResponse : ShopInfo
    {
        [JsonPropertyName("reason")]
        public string Reason { get; set; }
    }
}
