/*
 * Holds the loyalty extracts for one merchant, customer and order as a sequence of
 * LoyaltyCampaignExtractResponse entries.
 */
using System.Collections.Generic;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Benefits
{
    public class LoyaltyCampaignCustomerExtractsResponse : Response
    {
        public string MerchantId { get; set; }

        public long CustomerId { get; set; }

        public string OrderId { get; set; }

        public IEnumerable<LoyaltyCampaignExtractResponse> Extracts { get; set; }
    }
}
