/*
 * Result of looking up items by merchant and identifiers: the matching items and a total count.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Catalog
{
    public class GetItemsByMerchantIdAndIdsResponse : Response
    {
        public List<MerchantItem> MerchantItems { get; set; }

        public int TotalItems { get; set; }
    }
}
