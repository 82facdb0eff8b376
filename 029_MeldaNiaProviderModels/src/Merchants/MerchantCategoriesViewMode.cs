/*
 * None is 0, the default when no mode is assigned.
 */
namespace MeldaNia.Provider.Models.Merchants
{
    public enum MerchantCategoriesViewMode
    {
        None,

        Compact,

        Detailed
    }
}
