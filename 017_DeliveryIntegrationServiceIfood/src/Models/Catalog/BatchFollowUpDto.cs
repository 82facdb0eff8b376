/*
 * Batch operation status with url, batchId, batchStatus, per-resource results and an optional
 * error; the lowercase property names bind under exactly these names by default.
 */
using DeliveryIntegration.Service.Ifood.Models.Response;
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Ifood.Models.Catalog
{
    public class BatchFollowUpDto
    {
        public string url { get; set; }
        public string batchId { get; set; }
        public string batchStatus { get; set; }
        public List<GetBatchOperationDto> results { get; set; }
        public ErrorResponseDto error { get; set; }
    }
}
