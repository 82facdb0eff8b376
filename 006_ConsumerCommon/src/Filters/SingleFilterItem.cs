/*
 * Base for filter items that hold one value; subclasses store it typed and return it boxed through
 * GetValue.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;

namespace Consumer.Common.Filters
{
    public abstract class SingleFilterItem : ISingleFilterItem
    {
        public ITableColumn Column { get; set; } = null;

        public FilterOperators Operator { get; set; }

        public abstract object GetValue();
    }
}
