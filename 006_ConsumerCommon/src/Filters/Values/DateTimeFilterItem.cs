/*
 * Single-value filter item for DateTime columns with a nullable value; for Equals the factory
 * creates two of these as a range instead of one.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;
using System;

namespace Consumer.Common.Filters.Values
{
    public class DateTimeFilterItem : SingleFilterItem
    {
        public DateTime? Value { get; set; }

        public DateTimeFilterItem() : base()
        { }

        public DateTimeFilterItem(ITableColumn tableColumn, FilterOperators filterOperator, DateTime? value) : base()
        {
            this.Column = tableColumn;
            this.Operator = filterOperator;
            this.Value = value;
        }

        public override object GetValue()
        {
            // The value is boxed, so a null Value comes back as null.
            return (this.Value);
        }
    }
}
