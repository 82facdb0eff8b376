/*
 * Describes a POST request with UTF-8 JSON content that sends a merchant's identifiers, name, url
 * and ShowPromotions flag.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Benefits
{
    public class PublishMerchantRequest : Request
    {
        public string SubscriptionCustomerId { get; set; }

        public string ExternalId { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        public bool ShowPromotions { get; set; }

        /// <summary>
        /// Chains to the parameterless constructor first, so the bearer token is added after the
        /// method and content type are set.
        /// </summary>
        public PublishMerchantRequest(string accessToken) : this()
        {
            base.AddBearerAuthentication(accessToken);
        }

        public PublishMerchantRequest()
        {
            base.ContentType = ContentType.JsonUTF8;
            base.Method = RequestMethod.POST;
        }
    }
}
