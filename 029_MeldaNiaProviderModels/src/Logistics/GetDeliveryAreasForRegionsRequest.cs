/*
 * Authenticated form-encoded GET for a merchant's delivery areas, carrying a time zone value.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics;

public class GetDeliveryAreasForRegionsRequest : Request
{
    public GetDeliveryAreasForRegionsRequest(string merchantId, string accessToken) : this(accessToken)
    {
        MerchantId = merchantId;
    }

    public GetDeliveryAreasForRegionsRequest(string accessToken)
    {
        Method = RequestMethod.GET;
        ContentType = ContentType.URL_ENCODED_FORM;
        AddBearerAuthentication(accessToken);
    }

    public string MerchantId { get; set; }

    /// <summary>
    /// No constructor sets TimeZone, so it stays 0 unless assigned.
    /// </summary>
    public int TimeZone { get; set; }
}
