/*
 * Asks for summary rows of chosen items through an authenticated JSON POST, unlike the
 * form-encoded GET used for full items.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace MeldaNia.Provider.Models.Catalog
{
    public class GetSummaryByMerchantIdAndIdsRequest : Request
    {
        public GetSummaryByMerchantIdAndIdsRequest(string accessToken, string merchantId, IEnumerable<string> ids, bool onlyActive = false)
        {
            ContentType = ContentType.JSON;
            Method = RequestMethod.POST;
            AddBearerAuthentication(accessToken);

            MerchantId = merchantId;
            Ids = ids;
            OnlyActive = onlyActive;
        }

        /// <summary>
        /// System.Text.Json skips this property, but its setter is public, so it can still change
        /// after construction.
        /// </summary>
        [JsonIgnore]
        public string MerchantId { get; set; }

        public IEnumerable<string> Ids { get; set; }

        public bool OnlyActive { get; set; }
    }
}
