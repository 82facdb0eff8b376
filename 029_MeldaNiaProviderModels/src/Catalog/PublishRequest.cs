using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Catalog
{
    /// <summary>
    /// One page of a catalog publish. Large catalogs are split over several requests.
    /// </summary>
    public class PublishRequest : Request
    {
        public bool IsLastRequest { get; set; }

        public bool DeleteAll { get; set; }

        public int TotalItems { get; set; }

        public IEnumerable<MerchantItem> Items { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PublishRequest" /> class
        /// with the merchant items to be published.
        /// </summary>
        /// <param name="accessToken">Access token of the API</param>
        /// <param name="items">Merchant items to be published</param>
        /// <param name="deleteAll">Delete all previous items first?</param>
        /// <param name="isLastRequest">This is the last request to be sent</param>
        /// <param name="totalItems">Total count of items within the request</param>
        public PublishRequest(string accessToken, IEnumerable<MerchantItem> items, bool deleteAll, bool isLastRequest, int totalItems)
        {
            // JSON POST with bearer authentication. The flags below describe where this page sits
            // in the sequence.
            base.ContentType = ContentType.JsonUTF8;
            base.Method = RequestMethod.POST;
            base.AddBearerAuthentication(accessToken);
            // Callers are expected to set DeleteAll only on the first page and IsLastRequest only
            // on the final one.
            DeleteAll = deleteAll;
            IsLastRequest = isLastRequest;
            Items = items;
            // TotalItems is the count for the whole publish, not for this page.
            TotalItems = totalItems;
        }
    }
}
