/*
 * Delivery areas returned for the region request.
 */
using System.Collections.Generic;
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Logistics;

public class GetDeliveryAreasForRegionsResponse : Response
{
    public List<MerchantDeliveryArea> Areas { get; set; }
}
