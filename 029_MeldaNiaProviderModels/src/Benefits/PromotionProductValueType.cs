/*
 * The last three names alias the first three, sharing values 0, 1 and 2.
 */
namespace MeldaNia.Provider.Models.Benefits
{
    public enum PromotionProductValueType
    {
        Discount,

        Value,

        FreeItem,

        Percentage = Discount,

        FinalValue = Value,

        FreeProduct = FreeItem
    }
}
