/*
 * Result of a catalog delete; it adds nothing to the inherited Response.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Catalog;

public class DeleteResponse : Response
{
}
