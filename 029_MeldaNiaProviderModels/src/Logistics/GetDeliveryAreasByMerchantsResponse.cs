/*
 * Returns a list of merchant identifiers and nothing else.
 */
using System.Collections.Generic;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics
{
    public class GetDeliveryAreasByMerchantsResponse : Response
    {
        public List<string> MerchantIds { get; set; }
    }
}
