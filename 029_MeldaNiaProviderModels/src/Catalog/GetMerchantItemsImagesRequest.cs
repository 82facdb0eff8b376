/*
 * Authenticated JSON GET for all item images of one merchant; unlike the single-image request, it
 * takes no item id.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog;

public class GetMerchantItemsImagesRequest : Request
{
    public string MerchantId { get; set; }

    public GetMerchantItemsImagesRequest(
        string accessToken,
        string merchantId)
    {
        ContentType = ContentType.JSON;
        Method = RequestMethod.GET;
        AddBearerAuthentication(accessToken);
       
        MerchantId = merchantId;
    }
}
