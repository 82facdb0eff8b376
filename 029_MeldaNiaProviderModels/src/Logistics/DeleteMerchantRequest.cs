using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics;

/// <summary>
/// DELETE for a merchant; it holds no fields, so the target is not carried by this object.
/// </summary>
public class DeleteMerchantRequest : Request
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="DeleteMerchantRequest" /> class.
    /// </summary>
    /// <param name="accessToken">The access token.</param>
    public DeleteMerchantRequest(string accessToken)
    {
        Method = RequestMethod.DELETE;
        ContentType = ContentType.JSON;
        AddBearerAuthentication(accessToken);
    }
}
