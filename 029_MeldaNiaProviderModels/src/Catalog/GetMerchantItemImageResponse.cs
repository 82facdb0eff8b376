/*
 * Carries the single image returned for a merchant item.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog;

public class GetMerchantItemImageResponse : Response
{
    public MerchantItemImage Image { get; set; }
}
