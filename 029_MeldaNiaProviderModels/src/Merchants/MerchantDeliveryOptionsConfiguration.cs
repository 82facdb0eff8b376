/*
 * Flags for delivery, takeout and indoor service, plus a separate list of option strings.
 */
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Merchants
{
    public class MerchantDeliveryOptionsConfiguration
    {
        public bool DeliveryEnabled { get; set; }

        public bool TakeoutEnabled { get; set; }
        
        public bool IndoorEnabled { get; set; }

        public IEnumerable<string> Options { get; set; }
    }
}
