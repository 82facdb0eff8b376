/*
 * Adds no members to CustomerResponse; it only gives this reply its own type.
 */
namespace Consumer.Manager.Provider.Models
{
    public class ValidateNewCustomerKeyDataResponse
        : CustomerResponse
    {
    }
}
