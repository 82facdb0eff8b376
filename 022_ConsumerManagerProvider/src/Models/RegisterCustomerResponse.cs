/*
 * Adds nothing to CustomerResponse; registration replies use its customer fields and outcome.
 */
namespace Consumer.Manager.Provider.Models
{
    public class RegisterCustomerResponse: CustomerResponse
    {
    }
}
