/*
 * Describes a GET, query-string request for one promotion of a merchant.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Benefits
{
    public class GetPromotionRequest : Request
    {
        public string MerchantId { get; set; }

        public string PromotionId { get; set; }

        /// <summary>
        /// Passes promotionId to the two-argument constructor. There the second parameter is the
        /// promotion id, not the merchant id as in GetPromotionsRequest. MerchantId is set last,
        /// after method, content type, token and PromotionId.
        /// </summary>
        public GetPromotionRequest(string accessToken, string merchantId, string promotionId) : this(accessToken, promotionId)
        {
            MerchantId = merchantId;
        }

        public GetPromotionRequest(string accessToken, string promotionId) : this(accessToken)
        {
            PromotionId = promotionId;
        }

        public GetPromotionRequest(string accessToken) : this()
        {
            base.AddBearerAuthentication(accessToken);
        }

        public GetPromotionRequest()
        {
            base.ContentType = ContentType.QueryString;
            base.Method = RequestMethod.GET;
        }
    }
}
