/*
 * Requests chosen items of one merchant by identifier through an authenticated GET sent as
 * URL-encoded form data, optionally limited to active items.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace MeldaNia.Provider.Models.Catalog
{
    public class GetItemsByMerchantIdAndIdsRequest : Request
    {
        public GetItemsByMerchantIdAndIdsRequest(string accessToken, string merchantId, IEnumerable<string> ids, bool onlyActive = false)
        {
            ContentType = ContentType.URL_ENCODED_FORM;
            Method = RequestMethod.GET;
            AddBearerAuthentication(accessToken);

            MerchantId = merchantId;
            Ids = ids;
            OnlyActive = onlyActive;
        }

        /// <summary>
        /// System.Text.Json skips this property, and its setter is private, so the merchant id can
        /// only be given through the constructor.
        /// </summary>
        [JsonIgnore]
        public string MerchantId { get; private set; }

        public IEnumerable<string> Ids { get; set; }

        public bool OnlyActive { get; set; }
    }
}
