/*
 * A Response with no fields of its own.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog
{
    public class UpdateHasPhotoResponse : Response
    {
        public UpdateHasPhotoResponse()
        {
        }
    }
}
