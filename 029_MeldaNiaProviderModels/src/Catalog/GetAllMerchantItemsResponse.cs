/*
 * Result of listing a merchant's items: the items plus a separate total count.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Catalog;

public class GetAllMerchantItemsResponse : Response
{
    public List<MerchantItem> MerchantItems { get; set; }

    public int TotalItems { get; set; }
}
