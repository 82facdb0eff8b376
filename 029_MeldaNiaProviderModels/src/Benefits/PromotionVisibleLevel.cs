/*
 * Where a promotion is shown. Both is 0, the default value.
 */
namespace MeldaNia.Provider.Models.Benefits
{
    public enum PromotionVisibleLevel
    {
        Both,

        Online,

        Offline
    }
}
