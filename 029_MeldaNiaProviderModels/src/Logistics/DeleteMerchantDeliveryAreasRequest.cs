/*
 * Authenticated JSON DELETE naming the delivery areas to remove.
 */
using System.Collections.Generic;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics
{
    public class DeleteMerchantDeliveryAreasRequest : Request
    {
        /// <summary>
        /// Chains to the token constructor first, so method, token and content type are in place
        /// before AreaIds is assigned.
        /// </summary>
        public DeleteMerchantDeliveryAreasRequest(string accessToken, IList<string> areaIds) : this(accessToken)
        {
            AreaIds = areaIds;
        }

        public DeleteMerchantDeliveryAreasRequest(string accessToken)
        {
            Method = RequestMethod.DELETE;
            AddBearerAuthentication(accessToken);
            ContentType = ContentType.JSON;
        }

        public IList<string> AreaIds { get; set; }
    }
}
