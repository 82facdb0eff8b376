/*
 * One resource's outcome in a batch follow-up: resourceId, result string and failureReason.
 */
namespace DeliveryIntegration.Service.Ifood.Models.Catalog
{
    public class GetBatchOperationDto
    {
        public string resourceId { get; set; }
        public string result { get; set; }
        public string failureReason { get; set; }
    }
}
