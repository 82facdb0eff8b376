/*
 * Form-encoded, authenticated GET carrying an API key and either a place identifier or a full
 * address. One constructor fills PlaceId and the other fills the address fields, and neither fills
 * both.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics;

public class GetLatitudeLongitudeRequest : Request
{
    public string ApiKey { get; set; }
    public string ZipCode { get; set; }
    public string Street { get; set; }
    public string Number { get; set; }

    public string District { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public string PlaceId { get; set; }

    /// <summary>
    /// Place-id form: every address field stays null.
    /// </summary>
    public GetLatitudeLongitudeRequest(
        string apiKey,
        string placeId,
        string accessToken)
    {
        ContentType = ContentType.URL_ENCODED_FORM;
        Method = RequestMethod.GET;

        ApiKey = apiKey;
        PlaceId = placeId;
        AddBearerAuthentication(accessToken);
    }

    /// <summary>
    /// Address form: PlaceId stays null, and the key and seven address parts are taken in this
    /// fixed order, followed by the token.
    /// </summary>
    public GetLatitudeLongitudeRequest(
        string apiKey,
        string zipCode,
        string street,
        string number,
        string district,
        string city,
        string state,
        string accessToken)
    {
        ContentType = ContentType.URL_ENCODED_FORM;
        Method = RequestMethod.GET;

        ApiKey = apiKey;
        ZipCode = zipCode;
        Street = street;
        Number = number;
        District = district;
        City = city;
        State = state;
        AddBearerAuthentication(accessToken);
    }
}
