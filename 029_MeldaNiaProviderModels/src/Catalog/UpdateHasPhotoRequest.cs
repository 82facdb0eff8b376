/*
 * Describes a PUT, UTF-8 JSON request that sends a merchant id, item ids and a Deactivate flag,
 * all set through its single constructor.
 */
using System.Collections.Generic;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog
{
    public class UpdateHasPhotoRequest : Request
    {
        public string MerchantId { get; set; }

        public IEnumerable<string> ItemIds { get; set; }

        public bool Deactivate { get; set; }

        public UpdateHasPhotoRequest(
            string accessToken, 
            string merchantId, 
            IEnumerable<string> itemIds, 
            bool deactivate)
        {
            base.ContentType = ContentType.JsonUTF8;
            base.Method = RequestMethod.PUT;
            base.AddBearerAuthentication(accessToken);

            MerchantId = merchantId;
            // Stores the caller's sequence itself, not a copy, so later changes to it show in the
            // request.
            ItemIds = itemIds;
            Deactivate = deactivate;
        }
    }
}
