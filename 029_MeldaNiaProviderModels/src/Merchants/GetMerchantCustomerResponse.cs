using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Merchants
{
    /// <summary>
    /// A restaurant's customer with the addresses kept for it.
    /// </summary>
    public class GetMerchantCustomerResponse : Response
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public IList<MerchantCustomerAddress> Addresses { get; set; }
    }
}
