/*
 * Each member carries a Description text. Default is 0 and is the enum's default value.
 */
using System.ComponentModel;

namespace MeldaNia.Provider.Models.Merchants
{
    public enum MerchantCustomerAuthScheme
    {
        [Description("Padrao")]
        Default,

        [Description("Completo")]
        Full,

        [Description("Convidado")]
        Guest
    }
}
