/*
 * Cache clearing result; it adds nothing to the inherited Response.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.MeldaNia;

public class ClearAllFromCacheResponse : Response
{
}
