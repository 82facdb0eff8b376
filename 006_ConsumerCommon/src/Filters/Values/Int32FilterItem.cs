/*
 * Single-value filter item for integer columns, used alike for Int16, Int32 and Int64; the factory
 * narrows the value with Convert.ToInt32.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;

namespace Consumer.Common.Filters.Values
{
    public class Int32FilterItem : SingleFilterItem
    {
        public int? Value { get; set; }

        public Int32FilterItem() : base()
        { }

        public Int32FilterItem(ITableColumn tableColumn, FilterOperators filterOperator, int? value)
        {
            this.Column = tableColumn;
            this.Operator = filterOperator;
            this.Value = value;
        }

        public override object GetValue()
        {
            // A null Value is boxed as null.
            return (this.Value);
        }
    }
}
