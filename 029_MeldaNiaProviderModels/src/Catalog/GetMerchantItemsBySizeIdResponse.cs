/*
 * Items found for one size, with a separate total count of matches.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Catalog;

public class GetMerchantItemsBySizeIdResponse : Response
{
    public List<MerchantItem> MerchantItems { get; set; }

    public int TotalItems { get; set; }
}
