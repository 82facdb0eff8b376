/*
 * Authenticated JSON PUT carrying a merchant id and a URL.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.MeldaNia;

public class ClearAllFromCacheRequest : Request
{
    public ClearAllFromCacheRequest(string accessToken, string merchantId, string url, string spec)
    {
        ContentType = ContentType.JSON;
        Method = RequestMethod.PUT;
        AddBearerAuthentication(accessToken);
        // The spec argument travels as a Spec header, not as a body property.
        AddHeader("Spec", spec);

        MerchantId = merchantId;
        Url = url;
    }

    public string MerchantId { get; set; }
    public string Url { get; set; }
}
