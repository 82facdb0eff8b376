/*
 * Authenticated JSON GET listing a merchant's items that share one integer product identifier.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog;

public class GetMerchantItemsByProductExternalIdRequest : Request
{
    public string MerchantId { get; set; }

    /// <summary>
    ///     Id do produto
    /// </summary>
    public int ProductExternalId { get; set; }

    /// <summary>
    /// No constructor sets this, so it stays null unless the caller assigns it.
    /// </summary>
    public bool? OnlyActive { get; set; }

    public GetMerchantItemsByProductExternalIdRequest(string accessToken, string merchantId,
        int productExternalId)
    {
        ContentType = ContentType.JSON;
        Method = RequestMethod.GET;
        AddBearerAuthentication(accessToken);

        MerchantId = merchantId;
        ProductExternalId = productExternalId;
    }
}
