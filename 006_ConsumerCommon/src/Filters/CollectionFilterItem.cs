/*
 * Filter item matching a column against a set of typed values; the operator starts as BelongsTo,
 * and GetValues boxes the values for callers that do not know T.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Common.Filters
{
    public class CollectionFilterItem<T> : ICollectionFilterItem
    {
        public FilterOperators Operator { get; set; } = FilterOperators.BelongsTo;

        public ITableColumn Column { get; set; }

        public IEnumerable<T> Values { get; set; }

        public CollectionFilterItem()
        { }

        public CollectionFilterItem(ITableColumn filterColumn, IEnumerable<T> values) : base()
        {
            this.Column = filterColumn;
            this.Values = values;
        }

        public List<object> GetValues()
        {
            // A null Values yields null rather than an empty list.
            return Values?.Cast<object>().ToList();
        }
    }
}
