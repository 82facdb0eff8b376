/*
 * Authenticated JSON POST sending a merchant's name, location, domain and a maps API key.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics;

public class PublishMerchantRequest : Request
{
    public string Name { get; set; }

    public string City { get; set; }

    public string State { get; set; }

    public string Country { get; set; }

    public string Domain { get; set; }

    public string GoogleMapsApiKey { get; set; }

    /// <summary>
    /// Chains to the token constructor, which chains to the parameterless one, so the order is
    /// method and content type, then the token, then the six fields.
    /// </summary>
    public PublishMerchantRequest(string accessToken, string name, string city, string state, string country,
        string domain,
        string googleMapsApiKey) : this(accessToken)
    {
        Name = name;
        City = city;
        State = state;
        Country = country;
        Domain = domain;
        GoogleMapsApiKey = googleMapsApiKey;
    }

    public PublishMerchantRequest(string accessToken) : this()
    {
        AddBearerAuthentication(accessToken);
    }

    /// <summary>
    /// Sets only method and content type; no token is attached.
    /// </summary>
    public PublishMerchantRequest()
    {
        Method = RequestMethod.POST;
        ContentType = ContentType.JSON;
    }
}
