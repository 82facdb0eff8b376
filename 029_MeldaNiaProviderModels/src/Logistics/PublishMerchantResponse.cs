/*
 * Publish result that adds nothing to the inherited Response.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics;

public class PublishMerchantResponse : Response
{
}
