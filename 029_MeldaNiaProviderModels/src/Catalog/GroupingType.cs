/*
 * Kinds of item group. Values start at 1, so the default 0 matches no member.
 */
namespace MeldaNia.Provider.Models.Catalog
{
    public enum GroupingType
    {
        Question = 1,

        Complements = 2,

        Combo = 3
    }
}
