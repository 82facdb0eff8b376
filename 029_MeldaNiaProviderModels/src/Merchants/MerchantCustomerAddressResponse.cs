using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Merchants
{
    /// <summary>
    /// Result of adding or updating a customer address: the id the address has on the platform.
    /// </summary>
    public class MerchantCustomerAddressResponse : Response
    {
        public long AddressId { get; set; }
    }
}
