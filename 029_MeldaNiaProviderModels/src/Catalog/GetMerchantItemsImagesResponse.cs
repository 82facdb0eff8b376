/*
 * List of item images returned for one merchant.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Catalog;

public class GetMerchantItemsImagesResponse : Response
{
    public List<MerchantItemImage> Images { get; set; }
}
