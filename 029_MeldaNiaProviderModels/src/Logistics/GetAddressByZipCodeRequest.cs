using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics;

/// <summary>
///     Request for get Address.
/// </summary>
public class GetAddressByZipCodeRequest : Request
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="GetAddressByZipCodeRequest" /> class.
    /// </summary>
    /// <param name="zipCode">The zip code.</param>
    /// <param name="accessToken">The access token.</param>
    public GetAddressByZipCodeRequest(string zipCode, string accessToken) : this(zipCode)
    {
        // Runs after the zip-code constructor, so auth is added on top of the base settings.
        AddBearerAuthentication(accessToken);
    }

    /// <summary>
    ///     Initializes a new instance of the <see cref="GetAddressByZipCodeRequest" /> class.
    /// </summary>
    /// <param name="zipCode">The zip code.</param>
    public GetAddressByZipCodeRequest(string zipCode)
    {
        ContentType = ContentType.JSON;
        Method = RequestMethod.GET;

        ZipCode = zipCode;
    }

    /// <summary>
    ///     Gets the ZipCode.
    /// </summary>
    /// <value>
    ///     The ZipCode.
    /// </value>
    public string ZipCode { get; set; }
}
