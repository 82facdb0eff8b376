/*
 * Describes a GET request with query-string content for looking up a merchant's coupon.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Benefits
{
    public class GetCouponRequest : Request
    {
        public string MerchantId { get; set; }

        public long? CouponId { get; set; }

        public string CouponName { get; set; }

        /// <summary>
        /// Each constructor chains down to the parameterless one. So the content type and method
        /// are set first, then the bearer token, then MerchantId, then CouponName. No constructor
        /// sets CouponId, so it must be assigned afterwards.
        /// </summary>
        public GetCouponRequest(string accessToken, string merchantId, string couponName) 
            : this(accessToken, merchantId)
        {
            CouponName = couponName;
        }

        public GetCouponRequest(string accessToken, string merchantId) 
            : this(accessToken)
        {
            MerchantId = merchantId;
        }

        public GetCouponRequest(string accessToken) : this()
        {
            base.AddBearerAuthentication(accessToken);
        }

        public GetCouponRequest()
        {
            base.ContentType = ContentType.QueryString;
            base.Method = RequestMethod.GET;
        }
    }
}
