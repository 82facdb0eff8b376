/*
 * Describes a POST, UTF-8 JSON request that sends one Id. Its only constructor takes the token and
 * that Id together.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog
{
    public class PauseRequest : Request
    {
        public string Id { get; set; }

        public PauseRequest(string accessToken, string id)
        {
            base.ContentType = ContentType.JsonUTF8;
            base.Method = RequestMethod.POST;
            base.AddBearerAuthentication(accessToken);

            Id = id;
        }
    }
}
