/*
 * Status of one on-demand reconciliation, with its id, merchantId, competence and filePath; all
 * are strings, so status values and path format are not checked here.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Financial
{
    public class ReconciliationOnDemandStatusResponse
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("status")]
        public string Status { get; set; }

        [JsonPropertyName("merchantId")]
        public string MerchantId { get; set; }

        [JsonPropertyName("competence")]
        public string Competence { get; set; }

        [JsonPropertyName("filePath")]
        public string FilePath { get; set; }
    }
}
