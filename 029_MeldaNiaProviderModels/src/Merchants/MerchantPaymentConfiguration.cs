/*
 * Nested merchant payment settings. Top-level flags switch online and offline payment on or off,
 * each with its own configuration object, and the offline and Pix settings each list payment
 * methods.
 */
using System.Collections.Generic;

namespace MeldaNia.Provider.Models.Merchants;

public class MerchantPaymentConfiguration
{
    public bool ChargeForTheHighestAmount { get; set; }
    public string PaymentHubToken { get; set; }
    public bool OnlinePaymentEnabled { get; set; }
    public bool OffinePaymentEnabled { get; set; }
    public MerchantPaymentOnlineConfiguration OnlineConfiguration { get; set; }
    public MerchantPaymentOfflineConfiguration OfflineConfiguration { get; set; }
}

public class MerchantPaymentMethod
{
    public int Id { get; set; }
    /// <summary>
    /// BrandId is nullable, so a method can have a type without a brand.
    /// </summary>
    public int? BrandId { get; set; }
    public string BrandName { get; set; }
    public int TypeId { get; set; }
    public string TypeName { get; set; }
}

public class MerchantPaymentOfflineConfiguration
{
    public IList<MerchantPaymentMethod> PaymentMethods { get; set; }
}

public class MerchantPaymentOnlineConfiguration
{
    public bool PixEnabled { get; set; }
    public bool CreditCardEnabled { get; set; }
    /// <summary>
    /// Each enabled flag sits beside its own configuration object, and nothing here requires the
    /// object to be present when the flag is true.
    /// </summary>
    public MerchantPixPaymentOnlineConfiguration PixConfiguration { get; set; }
    public MerchantCreditCardPaymentOnlineConfiguration CreditCardConfiguration { get; set; }
}

public class MerchantPixPaymentOnlineConfiguration
{
    public string Provider { get; set; }

    public IList<MerchantPaymentMethod> PaymentMethods { get; set; }
}
