/*
 * Names the online card payment provider as a string and lists its payment methods.
 */
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Merchants
{
    public class MerchantCreditCardPaymentOnlineConfiguration
    {
        public string Provider { get; set; }
        
        public IList<MerchantPaymentMethod> PaymentMethods { get; set; }
    }
}
