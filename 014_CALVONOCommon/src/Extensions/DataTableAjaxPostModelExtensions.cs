/*
 * Turns a grid's AJAX request model into the paging and sorting objects used by queries.
 * GetPagination passes length and start to Pagination.GetPaginationBySkipCount, GetSortOption
 * reads the first order entry, and GetSearchSpecification combines both.
 */
using System.Linq;
using CALVONO.Common.Data;

namespace CALVONO.Common.Extensions
{
    public static class DataTableAjaxPostModelExtensions
    {
        public static Pagination GetPagination(this DataTableAjaxPostModel self)
            => Pagination.GetPaginationBySkipCount(self.length, self.start);

        public static SortOption GetSortOption(this DataTableAjaxPostModel self)
        {
            SortOption result = null;
            // Only the first order entry is used. An empty order list gives a null sort option.
            var order = self.order.FirstOrDefault();

            if (order == null)
                return result;

            // order.column is an index into columns, and that column's data value becomes the sort
            // column name.
            var column = self.columns[order.column];
            // Any direction other than "asc", ignoring case, sorts descending: "ASC" is ascending,
            // while "desc" or "" is descending.
            result = new SortOption()
            {
                ColumnName = column.data,
                SortDirection = order.dir.ToLower() == "asc" ? 
                SortDirections.Ascending : SortDirections.Descending
            };
            return result;
        }

        public static SortOption<T> GetSortOption<T>(this DataTableAjaxPostModel self)
        {
            var sortOption = self.GetSortOption();
            // A null result is passed on, so the search specification holds a null SortOption when
            // the request has no ordering.
            if (sortOption == null)
                return null;
            return new SortOption<T>()
            {
                ColumnName = sortOption.ColumnName,
                SortDirection = sortOption.SortDirection,
            };
        }

        public static SearchSpecification<T> GetSearchSpecification<T>(this DataTableAjaxPostModel self)
        {
            return new SearchSpecification<T>()
            {
                Pagination = self.GetPagination(),
                SortOption = self.GetSortOption<T>(),
            };
        }
    }
}
