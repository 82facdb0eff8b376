/*
 * Describes a GET, query-string request for one merchant. There is no parameterless constructor,
 * so a token argument must be passed.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Benefits
{
    public class GetMerchantRequest : Request
    {
        public string MerchantId { get; set; }

        /// <summary>
        /// Runs the token constructor first, then sets MerchantId.
        /// </summary>
        public GetMerchantRequest(string accessToken, string merchantId) : this(accessToken)
        {
            MerchantId = merchantId;
        }

        public GetMerchantRequest(string accessToken)
        {
            base.ContentType = ContentType.QueryString;
            base.Method = RequestMethod.GET;
            base.AddBearerAuthentication(accessToken);
        }
    }
}
