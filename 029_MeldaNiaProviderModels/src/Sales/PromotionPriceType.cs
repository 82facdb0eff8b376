/*
 * Lists how a promotion affects price: a discount, a value, or a free item.
 */
using System.ComponentModel;

namespace MeldaNia.Provider.Models.Sales
{
    public enum PromotionPriceType
    {
        [Description("Desconto")]
        Discount = 0,

        [Description("Valor")]
        Value = 1,

        [Description("Item Grátis")]
        FreeItem = 2
    }
}
