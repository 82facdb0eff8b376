/*
 * Single-value filter item for String columns; the factory fills it with Convert.ToString of the
 * value and keeps null as null.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;

namespace Consumer.Common.Filters.Values
{
    public class StringFilterItem : SingleFilterItem
    {
        public string Value { get; set; }

        public StringFilterItem() : base()
        { }

        public StringFilterItem(ITableColumn tableColumn, FilterOperators filterOperator, string value) : base()
        {
            this.Column = tableColumn;
            this.Operator = filterOperator;
            this.Value = value;
        }

        public override object GetValue()
        {
            // Returns the string itself, null included.
            return (this.Value);
        }
    }
}
