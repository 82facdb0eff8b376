/*
 * Authenticated JSON GET for one item's image within a merchant.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog;

public class GetMerchantItemImageRequest : Request
{
    public string MerchantId { get; set; }
    public string ItemId { get; set; }

    /// <summary>
    /// The item id comes before the merchant id, and the argument named id is stored in ItemId.
    /// </summary>
    public GetMerchantItemImageRequest(
        string accessToken,
        string id,
        string merchantId)
    {
        ContentType = ContentType.JSON;
        Method = RequestMethod.GET;
        AddBearerAuthentication(accessToken);

        ItemId = id;
        MerchantId = merchantId;
    }
}
