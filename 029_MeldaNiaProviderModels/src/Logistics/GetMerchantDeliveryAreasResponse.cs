/*
 * A merchant id with its delivery areas, exposed as IEnumerable rather than List.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Logistics;

public class GetMerchantDeliveryAreasResponse : Response
{
    public string MerchantId { get; set; }
    public IEnumerable<MerchantDeliveryArea> Areas { get; set; }
}
