/*
 * Applies a list of sort keys to an IQueryable by building OrderBy and ThenBy calls at run time
 * from property names. GetOrdering walks the SortParam list in order. The first entry starts the
 * ordering, and each later entry adds a tie-breaker on top of the result. Four private extension
 * methods choose between first level and later level and between ascending and descending, and all
 * of them defer to OrderingHelper. OrderingHelper turns a dotted path into a lambda and asks the
 * source's own provider to create the sorted query, so the provider carries out the sort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CALVONO.Common.Data.Patterns
{
    public static class SortingExtension
    {
        public static IQueryable<T> GetOrdering<T>(IQueryable<T> source, List<SortParam> SortParams)
        {
            // This stays null until the first key is applied, so an empty list returns null rather
            // than the unsorted source.
            IOrderedQueryable<T> orderedQuery = null;

            foreach (SortParam param in SortParams)
            {
                if (orderedQuery == null)
                {
                    // A null SortOrderDescending counts as ascending, the same as false.
                    if (param.SortOrderDescending.HasValue && param.SortOrderDescending.Value)
                    {
                        orderedQuery = source.OrderByDescending(param.OrderProperty);
                    }
                    else
                    {
                        orderedQuery = source.OrderBy(param.OrderProperty);
                    }
                }
                else
                {
                    if (param.SortOrderDescending.HasValue && param.SortOrderDescending.Value)
                    {
                        orderedQuery = orderedQuery.ThenByDescending(param.OrderProperty);
                    }
                    else
                    {
                        orderedQuery = orderedQuery.ThenBy(param.OrderProperty);
                    }
                }
            }

            return orderedQuery;
        }

        private static IOrderedQueryable<T> OrderingHelper<T>(IQueryable<T> source, string propertyName, bool descending, bool anotherLevel)
        {
            var param = Expression.Parameter(typeof(T), "x");
            Expression body = param;

            // A path such as "Cliente.Nome" becomes x.Cliente.Nome. If a segment names no property
            // or field, PropertyOrField throws ArgumentException.
            foreach (var member in propertyName.Split('.'))
            {
                body = Expression.PropertyOrField(body, member);
            }

            var selector = Expression.Lambda(body, param);
            // Calls the Queryable method by name. For example, anotherLevel=true with
            // descending=true gives ThenByDescending<T, TKey>, where TKey is taken from body.Type.
            var method = Expression.Call(typeof(Queryable), (!anotherLevel ? "OrderBy" : "ThenBy") + (descending ? "Descending" : string.Empty),
                                                        new Type[] { typeof(T), body.Type },
                                                        source.Expression, Expression.Quote(selector));

            // The provider builds the new query from this call expression rather than sorting
            // items in memory.
            return (IOrderedQueryable<T>)source.Provider.CreateQuery<T>(method);
        }

        /// <summary>
        /// Private, and reached only through GetOrdering; a string argument selects this overload
        /// instead of Queryable's expression-based one.
        /// </summary>
        private static IOrderedQueryable<T> OrderBy<T>(this IQueryable<T> source, string propertyName)
        {
            return OrderingHelper(source, propertyName, false, false);
        }

        private static IOrderedQueryable<T> OrderByDescending<T>(this IQueryable<T> source, string propertyName)
        {
            return OrderingHelper(source, propertyName, true, false);
        }

        private static IOrderedQueryable<T> ThenBy<T>(this IOrderedQueryable<T> source, string propertyName)
        {
            return OrderingHelper(source, propertyName, false, true);
        }

        private static IOrderedQueryable<T> ThenByDescending<T>(this IOrderedQueryable<T> source, string propertyName)
        {
            return OrderingHelper(source, propertyName, true, true);
        }
    }
}
