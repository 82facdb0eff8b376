using System;

namespace DeliveryIntegration.Domain.Models.Responses
{
    /// <summary>
    /// One event read from the marketplace's event polling.
    /// </summary>
    public class NewEventsResponse
    {
        public string id { get; set; }
        public string code { get; set; }
        public string fullCode { get; set; }
        public string orderId { get; set; }
        public string merchantId { get; set; }
        public DateTime createdAt { get; set; }
        public object metadata { get; set; }
    }
}
