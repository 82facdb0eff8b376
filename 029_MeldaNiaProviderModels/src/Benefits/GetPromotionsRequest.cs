/*
 * Describes a GET, query-string request for a merchant's promotions, with optional filters for
 * day, time of day, product and visibility level.
 */
using Consumer.Providers.Application.Models;
using System;

namespace MeldaNia.Provider.Models.Benefits
{
    public class GetPromotionsRequest : Request
    {
        public string MerchantId { get; set; }

        public string PromotionId { get; set; }

        /// <summary>
        /// The filters are nullable, so null leaves each one unset. FilterDependencies is a plain
        /// bool and defaults to false.
        /// </summary>
        public DayOfWeek? DayOfWeek { get; set; }

        public TimeSpan? TimeOfDay { get; set; }

        public string ProductId { get; set; }

        public PromotionVisibleLevel? VisibleLevel { get; set; }

        public bool FilterDependencies { get; set; }

        /// <summary>
        /// Chains through the token and parameterless constructors before setting MerchantId.
        /// </summary>
        public GetPromotionsRequest(string accessToken, string merchantId) : this(accessToken)
        {
            MerchantId = merchantId;
        }

        public GetPromotionsRequest(string accessToken) : this()
        {
            base.AddBearerAuthentication(accessToken);
        }

        public GetPromotionsRequest()
        {
            base.ContentType = ContentType.QueryString;
            base.Method = RequestMethod.GET;
        }
    }
}
