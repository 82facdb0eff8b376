/*
 * Authenticated JSON GET for a single merchant item, addressed by item id and merchant id.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog;

public class GetMerchantItemRequest : Request
{
    public string Id { get; set; }
    public string MerchantId { get; set; }

    /// <summary>
    /// The item id comes before the merchant id, the same order as the image request.
    /// </summary>
    public GetMerchantItemRequest(
        string accessToken,
        string id,
        string merchantId)
    {
        ContentType = ContentType.JSON;
        Method = RequestMethod.GET;
        AddBearerAuthentication(accessToken);

        Id = id;
        MerchantId = merchantId;
    }
}
