/*
 * Summary rows for the requested items, with no total count.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Catalog
{
    public class GetSummaryByMerchantIdAndIdsResponse : Response
    {
        public List<MerchantItemSummary> Items { get; set; }
    }
}
