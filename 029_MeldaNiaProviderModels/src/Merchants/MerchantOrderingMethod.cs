/*
 * Each member has a Description. Disabled is 0, so an unassigned value means disabled.
 */
using System.ComponentModel;

namespace MeldaNia.Provider.Models.Merchants
{
    public enum MerchantOrderingMethod
    {
        [Description("Desativado")]
        Disabled, // 0

        [Description("Consumer")]
        Consumer, // 1

        [Description("WhatsApp")]
        WhatsApp // 2
    }
}
