/*
 * Extends the Customer model, not Response, adding an outcome flag and message.
 */
using Consumer.Providers.Application.Models;

namespace Consumer.Manager.Provider.Models
{
	public class CustomerResponse: Customer
	{
		public bool Success { get; set; }
		public string Message { get; set; }
	}
}
