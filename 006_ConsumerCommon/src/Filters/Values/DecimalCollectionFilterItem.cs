/*
 * Collection filter item fixed to decimal values, built by CreateCollection for Decimal columns;
 * the operator starts as BelongsTo.
 */
using Consumer.Abstractions.Data;
using System.Collections.Generic;

namespace Consumer.Common.Filters.Values
{
    public class DecimalCollectionFilterItem : CollectionFilterItem<decimal>
    {
        public DecimalCollectionFilterItem() : base()
        { }

        public DecimalCollectionFilterItem(ITableColumn filterColumn, IEnumerable<decimal> values)
            : base(filterColumn, values)
        { }
    }
}
