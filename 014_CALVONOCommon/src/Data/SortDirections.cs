/*
 * Ascending and descending sort directions, where the aliases reuse the values 0 and 1.
 */
namespace CALVONO.Common.Data
{   
    public enum SortDirections
    {
        Asc = 0,
        Desc = 1,

        Ascending = Asc,
        asc = Asc,
        Descending = Desc
    }
}
