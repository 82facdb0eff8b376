/*
 * Response adding a single flag, ExistsOrders, to the base Response.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Sales
{
    public class ExistsCustomerOrdersResponse : Response
    {
        public bool ExistsOrders { get; set; }
    }
}
