/*
 * Authenticated JSON GET listing a merchant's items for one size; the size id is a string here,
 * while the item response types SizeId as Guid.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog;

public class GetMerchantItemsBySizeIdRequest : Request
{
    public string MerchantId { get;  set; }

    public string SizeId { get; set; }

    /// <summary>
    /// Null unless set after construction.
    /// </summary>
    public bool? OnlyActive { get; set; }

    public GetMerchantItemsBySizeIdRequest(string accessToken, string merchantId,
        string sizeId)
    {
        ContentType = ContentType.JSON;
        Method = RequestMethod.GET;
        AddBearerAuthentication(accessToken);

        MerchantId = merchantId;
        SizeId = sizeId;
    }
}
