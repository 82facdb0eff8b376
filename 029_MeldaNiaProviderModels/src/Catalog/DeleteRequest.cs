/*
 * Builds an authenticated JSON DELETE call whose only payload is the identifier of the record to
 * remove.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog;

public class DeleteRequest : Request
{
    public string Id { get; set; }

    public DeleteRequest(string accessToken, string id)
    {
        ContentType = ContentType.JSON;
        Method = RequestMethod.DELETE;
        AddBearerAuthentication(accessToken);

        Id = id;
    }
}
