/*
 * Authenticated JSON POST that sends delivery areas together with a DeleteAll flag.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Logistics
{
    public class PublishMerchantDeliveryAreasRequest : Request
    {
        /// <summary>
        /// Calls chain from this constructor to the token one and then to the parameterless one, so
        /// method and content type are set first, then the token, then the areas and flag.
        /// </summary>
        public PublishMerchantDeliveryAreasRequest(string accessToken, IEnumerable<MerchantDeliveryArea> areas, bool deleteAll) : this(accessToken)
        {
            Areas = areas;
            DeleteAll = deleteAll;
        }

        public PublishMerchantDeliveryAreasRequest(string accessToken) : this()
        {
            AddBearerAuthentication(accessToken);
        }

        /// <summary>
        /// Sets only method and content type; no token is attached here.
        /// </summary>
        public PublishMerchantDeliveryAreasRequest()
        {
            Method = RequestMethod.POST;
            ContentType = ContentType.JSON;
        }

        public IEnumerable<MerchantDeliveryArea> Areas { get; set; }

        public bool DeleteAll { get; set; }
    }
}
