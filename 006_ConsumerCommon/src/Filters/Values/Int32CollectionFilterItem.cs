/*
 * Collection filter item fixed to int values, built by CreateCollection for all three integer
 * column types.
 */
using Consumer.Abstractions.Data;

using System.Collections.Generic;

namespace Consumer.Common.Filters.Values
{
    public class Int32CollectionFilterItem : CollectionFilterItem<int>
    {
        public Int32CollectionFilterItem() : base()
        { }

        public Int32CollectionFilterItem(ITableColumn filterColumn, IEnumerable<int> values)
            : base(filterColumn, values)
        { }
    }
}
