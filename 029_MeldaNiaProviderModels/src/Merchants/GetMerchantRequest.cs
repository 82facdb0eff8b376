/*
 * Form-encoded GET for one merchant by MerchantId, with a ViewMode. The Polling namespace has a
 * class of the same name that sends JSON and has no ViewMode.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Merchants
{
    public class GetMerchantRequest : Request
    {
        public string MerchantId { get; set; }

        /// <summary>
        /// Holds the enum's default value unless set.
        /// </summary>
        public GetMerchantsViewMode ViewMode { get; set; }

        public GetMerchantRequest(string merchantId, string accessToken) 
            : this(accessToken)
        {
            MerchantId = merchantId;
        }

        public GetMerchantRequest(string accessToken)
        {
            ContentType = ContentType.FormUrlEncoded;
            Method = RequestMethod.Get;
            AddBearerAuthentication(accessToken);
        }
    }
}
