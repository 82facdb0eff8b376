/*
 * Customer data with name, email and document, all plain settable strings.
 */
namespace Consumer.PaymentHub.Provider.Models
{
    public class Customer
    {
        public string Name { get; set; }

        public string Email { get; set; }

        public string Document { get; set; }
    }
}
