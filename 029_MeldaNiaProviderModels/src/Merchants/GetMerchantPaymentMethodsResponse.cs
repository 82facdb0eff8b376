/*
 * Reports whether online and offline payment are enabled, and pairs each flag with a configuration
 * object for that mode.
 */
using Consumer.Providers.Application.Models;

namespace MeldaNia.Provider.Models.Merchants
{
    public class GetMerchantPaymentMethodsResponse : Response
    {
        public bool OnlinePaymentEnabled { get; set; }

        public bool OffinePaymentEnabled { get; set; }

        public MerchantPaymentOnlineConfiguration OnlineConfiguration { get; set; }

        public MerchantPaymentOfflineConfiguration OfflineConfiguration { get; set; }
    }
}
