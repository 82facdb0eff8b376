/*
 * Summary is 0, so it is the default value.
 */
namespace MeldaNia.Provider.Models.Merchants
{
    public enum GetMerchantsViewMode
    {
        Summary,

        Detailed
    }
}
