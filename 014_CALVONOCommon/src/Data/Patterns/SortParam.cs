/*
 * One sort key: a property path plus an optional descending flag, where null means ascending.
 */
namespace CALVONO.Common.Data.Patterns
{
    public class SortParam
    {
        public bool? SortOrderDescending { get; set; }
        public string OrderProperty { get; set; }
    }
}
