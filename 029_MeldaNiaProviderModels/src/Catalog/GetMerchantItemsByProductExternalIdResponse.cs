/*
 * Items found for a product identifier, with a separate total count.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Catalog;

public class GetMerchantItemsByProductExternalIdResponse : Response
{
    public List<MerchantItem> MerchantItems { get; set; }

    public int TotalItems { get; set; }
}
