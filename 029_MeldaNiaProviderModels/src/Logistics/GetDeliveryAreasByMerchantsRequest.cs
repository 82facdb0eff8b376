/*
 * Authenticated GET, sent as URL-encoded form data, that carries several merchant ids together
 * with address fields, a zip code search flag and optional coordinates.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Logistics;

public class GetDeliveryAreasByMerchantsRequest : Request
{
    public List<string> MerchantIds { get; set; }
    /// <summary>
    /// Only the list constructor sets MerchantIds; no constructor sets SearchByZipCode or the
    /// location fields, so the caller must assign them.
    /// </summary>
    public bool SearchByZipCode { get; set; }
    public string ZipCode { get; set; }
    public string Number { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public double? Latitude { get; set; }
    public double? Longitude { get; set; }

    public GetDeliveryAreasByMerchantsRequest(List<string> merchantIds, string accessToken) : this(accessToken)
    {
        MerchantIds = merchantIds;
    }

    public GetDeliveryAreasByMerchantsRequest(string accessToken)
    {
        Method = RequestMethod.GET;
        ContentType = ContentType.URL_ENCODED_FORM;
        AddBearerAuthentication(accessToken);
    }
}
