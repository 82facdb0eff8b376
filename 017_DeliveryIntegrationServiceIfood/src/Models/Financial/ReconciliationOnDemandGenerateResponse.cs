/*
 * Request and response bodies for on-demand reconciliation: the request carries only a competence
 * string, and the generate response returns a competence with merchantId and requestId.
 */
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Financial
{
    public class ReconciliationOnDemandGenerateResponse
    {
        [JsonPropertyName("competence")]
        public string Competence { get; set; }

        [JsonPropertyName("merchantId")]
        public string MerchantId { get; set; }

        [JsonPropertyName("requestId")]
        public string RequestId { get; set; }
    }

    public class ReconciliationOnDemandRequest
    {
        [JsonPropertyName("competence")]
        public string Competence { get; set; }
    }
}
