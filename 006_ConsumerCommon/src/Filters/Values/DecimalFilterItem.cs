/*
 * Single-value filter item for Decimal columns; the factory fills it after converting the incoming
 * value with Convert.ToDecimal.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;

namespace Consumer.Common.Filters.Values
{
    public class DecimalFilterItem : SingleFilterItem
    {
        public decimal? Value { get; set; }

        public DecimalFilterItem() : base()
        { }

        public DecimalFilterItem(ITableColumn tableColumn, FilterOperators filterOperator, decimal? value) : base()
        {
            this.Column = tableColumn;
            this.Operator = filterOperator;
            this.Value = value;
        }

        public override object GetValue()
        {
            // Boxing a null decimal? gives null; otherwise it gives a boxed decimal.
            return (this.Value);
        }
    }
}
