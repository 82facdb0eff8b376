/*
 * Describes an authenticated JSON GET that lists one merchant's items.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog;

public class GetAllMerchantItemsRequest : Request
{
    public string MerchantId { get; set; }

    /// <summary>
    /// The constructor leaves this null, so a caller wanting an active-only filter must set it
    /// after construction.
    /// </summary>
    public bool? OnlyActive { get; set; }

    public GetAllMerchantItemsRequest(string accessToken, string merchantId)
    {
        ContentType = ContentType.JSON;
        Method = RequestMethod.GET;
        AddBearerAuthentication(accessToken);

        MerchantId = merchantId;
    }
}
