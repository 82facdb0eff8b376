/*
 * Reads opening-hour shifts; JsonPropertyName binds the JSON key "shifts" to the PascalCase Shifts
 * property.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    public class GetOpeningHours
    {
        [JsonPropertyName("shifts")]
        public IList<ShiftMerchant> Shifts { get; set; }
    }
}
