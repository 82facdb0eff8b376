/*
 * Form-encoded GET that looks a merchant up by its Url and carries a ViewMode. The two-argument
 * constructor chains to the token one, then stores the url.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Merchants
{
    public class GetMerchantByUrlRequest : Request
    {
        public string Url { get; set; }

        /// <summary>
        /// Holds the enum's default value unless the caller sets it.
        /// </summary>
        public GetMerchantsViewMode ViewMode { get; set; }

        public GetMerchantByUrlRequest(string merchantUrl, string accessToken)
            : this(accessToken)
        {
            Url = merchantUrl;
        }

        public GetMerchantByUrlRequest(string accessToken)
        {
            ContentType = ContentType.FormUrlEncoded;
            Method = RequestMethod.Get;
            AddBearerAuthentication(accessToken);
        }
    }
}
