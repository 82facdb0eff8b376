/*
 * Carries a store id and its opening-hour shifts, with JsonPropertyName mapping camelCase JSON
 * keys to PascalCase properties.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    public class PutOpeningHours
    {
        [JsonPropertyName("storeId")]
        public string StoreId { get; set; }

        [JsonPropertyName("shifts")]
        public IList<ShiftMerchant> Shifts { get; set; }
    }
}
