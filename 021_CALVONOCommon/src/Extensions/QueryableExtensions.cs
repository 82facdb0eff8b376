/*
 * Builds a PagedResponse from a query, holding the total row count, the page size and one
 * optionally sorted page of items. The async and sync methods follow the same steps. First they
 * count the unsorted source. Then they order it ascending or descending when a sort option is
 * given. Last, they either take one page or load every row. They differ only in the count, which
 * one awaits and the other runs directly.
 */
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Consumer.CommonObjects.Responses;
using CALVONO.Common.Data;

namespace CALVONO.Common.Extensions
{
    public static class QueryableExtensions
    {
        public static async Task<PagedResponse<T>> GetPagedResponseAsync<T>(this IQueryable<T> source, SortOption<T> sort, Pagination pagination)
        {
            // ItemsCount covers the whole source, not just the page, and PageSize is 0 when no
            // pagination is passed.
            var response = new PagedResponse<T>()
            {
                PageSize = pagination != null ? pagination.PageSize : 0,
                ItemsCount = await source.CountAsync()
            };

            IQueryable<T> query = source;
            if (sort != null)
            {
                if (sort.SortDirection == SortDirections.asc)
                {
                    query = query.OrderBy(sort.SortColumnFunc).AsQueryable();
                }
                else
                {
                    query = query.OrderByDescending(sort.SortColumnFunc).AsQueryable();
                }
            }

            if (pagination != null)
            {
                // AsEnumerable makes Skip and Take run in memory; with SkipCount 20 and PageSize
                // 10, items 21 to 30 of the ordered sequence are kept.
                response.Model = query.AsEnumerable().Skip(pagination.SkipCount).Take(pagination.PageSize).ToList();
            }
            else
            {
                // Without pagination every row is returned, and this step runs synchronously even
                // in the async method.
                response.Model = query.ToList();
            }

            return response;
        }

        public static PagedResponse<T> GetPagedResponse<T>(this IQueryable<T> source, SortOption<T> sort, Pagination pagination)
        {
            var response = new PagedResponse<T>()
            {
                PageSize = pagination != null ? pagination.PageSize : 0,
                ItemsCount = source.Count()
            };

            IQueryable<T> query = source;
            if (sort != null)
            {
                if (sort.SortDirection == SortDirections.asc)
                {
                    query = query.OrderBy(sort.SortColumnFunc).AsQueryable();
                }
                else
                {
                    query = query.OrderByDescending(sort.SortColumnFunc).AsQueryable();
                }
            }

            if (pagination != null)
            {
                response.Model = query.AsEnumerable().Skip(pagination.SkipCount).Take(pagination.PageSize).ToList();
            }
            else
            {
                response.Model = query.ToList();
            }

            return response;
        }
    }
}
