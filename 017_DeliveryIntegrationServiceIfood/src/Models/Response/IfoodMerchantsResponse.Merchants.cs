/*
 * Holds merchant data: MerchantsResponse extends ErrorResponse with id, names and type, while
 * Operations groups named sales channels whose enabled flag is nullable, so an absent value stays
 * null instead of false.
 */
using DeliveryIntegration.Domain.Models.Responses;
using System.Collections.Generic;

namespace DeliveryIntegration.Service.Ifood.Models.Response
{
    public class Operations
    {
        public string name { get; set; }
        public List<SalesChannel> salesChannels { get; set; }
    }

    public class SalesChannel
    {
        public string name { get; set; }
        public bool? enabled { get; set; }
    }
    public class MerchantsResponse : ErrorResponse
    {
        public string id { get; set; }
        public string name { get; set; }
        public string corporateName { get; set; }
        public string type { get; set; }
    }
}
