/*
 * Collection filter item fixed to string values, built by CreateCollection for String columns; the
 * operator starts as BelongsTo.
 */
using Consumer.Abstractions.Data;
using System.Collections.Generic;

namespace Consumer.Common.Filters.Values
{
    public class StringCollectionFilterItem : CollectionFilterItem<string>
    {
        public StringCollectionFilterItem() : base()
        {
        }

        public StringCollectionFilterItem(ITableColumn filterColumn, IEnumerable<string> value)
            : base(filterColumn, value)
        {
        }
    }
}
