/*
 * Holds a batch id together with a url string.
 */
namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    public class BatchFollowUpResponse
    {
        public string batchId { get; set; }
        public string url { get; set; }
    }
}
