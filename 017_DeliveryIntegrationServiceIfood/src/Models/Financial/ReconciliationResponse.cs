/*
 * Maps the JSON of a financial reconciliation reply: its metadata, the path to download from, and
 * its creation time parsed as a DateTime.
 */
using System;
using System.Text.Json.Serialization;

namespace DeliveryIntegration.Service.Ifood.Models.Financial
{
    public class ReconciliationResponse
    {
        [JsonPropertyName("metadata")]
        public Metadata Metadata { get; set; }

        [JsonPropertyName("downloadPath")]
        public string DownloadPath { get; set; }

        [JsonPropertyName("createdAt")]
        public DateTime CreatedAt { get; set; }
    }
}
