/*
 * Adds nothing to CustomerResponse: customer fields plus Success and Message.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
	public class GetLoggedCustomerResponse : CustomerResponse
	{
	}
}
