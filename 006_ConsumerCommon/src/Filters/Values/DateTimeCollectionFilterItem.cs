/*
 * Collection filter item fixed to DateTime values, built by CreateCollection for DateTime columns;
 * the operator starts as BelongsTo.
 */
using Consumer.Abstractions.Data;
using System;
using System.Collections.Generic;

namespace Consumer.Common.Filters.Values
{
    public class DateTimeCollectionFilterItem : CollectionFilterItem<DateTime>
    {
        public DateTimeCollectionFilterItem() : base()
        { }

        public DateTimeCollectionFilterItem(ITableColumn filterColumn, IEnumerable<DateTime> values)
            : base(filterColumn, values)
        { }
    }
}
