/*
 * Describes a GET, query-string request for a customer's loyalty campaign extracts. MerchantId,
 * CustomerId and OrderId have no constructor parameters and are assigned after construction.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Benefits
{
    public class GetLoyaltyCampaignCustomerExtractsRequest : Request
    {
        public string MerchantId { get; set; }

        public long CustomerId { get; set; }

        public string OrderId { get; set; }

        /// <summary>
        /// Chains to the parameterless constructor, so method and content type are set before the
        /// bearer token is added.
        /// </summary>
        public GetLoyaltyCampaignCustomerExtractsRequest(string accessToken) : this()
        {
            base.AddBearerAuthentication(accessToken);
        }

        public GetLoyaltyCampaignCustomerExtractsRequest()
        {
            base.ContentType = ContentType.QueryString;
            base.Method = RequestMethod.GET;
        }
    }
}
