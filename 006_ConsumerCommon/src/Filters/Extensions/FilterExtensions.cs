/*
 * Extension methods that append filter items to a list, handing the work to FilterItemFactory so
 * each column type gets its own typed item. A single-value call can add more than one item,
 * because the factory splits some cases, and the interval call adds a lower bound and an upper
 * bound.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;
using Consumer.Common.Filters.Values;
using CALVONO.Common;
using System.Collections;
using System.Collections.Generic;

namespace Consumer.Common.Filters.Extensions
{
    public static class FilterExtensions
    {
        public static void AddFilter(
            this IList<IFilterItem> self,
            ITableColumn filterColumn,
            FilterOperators filterOperator)
        {
            // No value is passed, so the item carries a null value.
            IList<IFilterItem> items = FilterItemFactory.Create(filterColumn, filterOperator, null);
            foreach (IFilterItem item in items)
            {
                self.Add(item);
            }
        }

        public static void AddFilter<T>(
            this IList<IFilterItem> self,
            ITableColumn filterColumn,
            FilterOperators filterOperator,
            T value)
        {
            // The value is boxed to object here; the factory converts it back according to the
            // column type.
            IList<IFilterItem> items = FilterItemFactory.Create(filterColumn, filterOperator, value);
            foreach (IFilterItem item in items)
            {
                self.Add(item);
            }
        }

        public static void AddFilter<T>(
            this IList<IFilterItem> self,
            ITableColumn filterColumn,
            Intervalo<T> values)
        {
            {
                // Inicio becomes an inclusive lower bound and Termino, below, an inclusive upper
                // bound; neither operator is Equals, so each adds one item for a supported type.
                IList<IFilterItem> items = FilterItemFactory.Create(filterColumn, FilterOperators.GreaterThanOrEqual, values.Inicio);
                foreach (IFilterItem item in items)
                {
                    self.Add(item);
                }
            }
            {
                IList<IFilterItem> items = FilterItemFactory.Create(filterColumn, FilterOperators.LessThanOrEquals, values.Termino);
                foreach (IFilterItem item in items)
                {
                    self.Add(item);
                }
            }
        }

        public static void AddFilters(
            this IList<IFilterItem> self,
            ITableColumn filterColumn,
            ICollection values)
        {
            // One item holds all the values; a column type the factory does not handle yields
            // null, which is added as is.
            IFilterItem item = FilterItemFactory.CreateCollection(filterColumn, values);

            self.Add(item);
        }
    }
}
