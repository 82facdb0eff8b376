/*
 * Holds a merchant's promotions as a sequence of Promotion, together with that merchant's
 * ShowPromotions flag.
 */
using Consumer.Providers.Application.Models;
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Benefits
{
    public class PromotionsResponse : Response
    {
        public string MerchantId { get; set; }

        public bool ShowPromotions { get; set; }

        public IEnumerable<Promotion> Promotions { get; set; }
    }
}
