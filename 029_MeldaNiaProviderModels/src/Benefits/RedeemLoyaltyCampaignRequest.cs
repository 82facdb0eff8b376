/*
 * Describes a POST request with UTF-8 JSON content for a loyalty redemption. Order and merchant
 * each come as a string id and a numeric code, followed by the customer and login source, totals,
 * status and order items.
 */
using System.Collections.Generic;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Benefits
{
    public class RedeemLoyaltyCampaignRequest : Request
    {
        public string OrderId { get; set; }

        public long OrderCode { get; set; }

        public string MerchantId { get; set; }

        public long MerchantCode { get; set; }

        public long CustomerId { get; set; }

        public string CustomerLoginSource { get; set; }

        /// <summary>
        /// LoyaltyCampaignId and Cashback are nullable and can be left out. ItemsPrice and
        /// TotalAmount default to zero when not assigned.
        /// </summary>
        public long? LoyaltyCampaignId { get; set; }

        public decimal? Cashback { get; set; }

        public decimal ItemsPrice { get; set; }

        public decimal TotalAmount { get; set; }

        public string OrderStatus { get; set; }

        public IEnumerable<LoyaltyCampaignItem> Items { get; set; }

        public RedeemLoyaltyCampaignRequest(string accessToken) : this()
        {
            base.AddBearerAuthentication(accessToken);
        }

        public RedeemLoyaltyCampaignRequest()
        {
            base.ContentType = ContentType.JsonUTF8;
            base.Method = RequestMethod.POST;
        }
    }
}
