/*
 * Pairs a filter operator with its display text, which comes from EnumHelper.GetDescription unless
 * a non-empty override is given.
 */
using Consumer.Abstractions.Data.Filters;
using CALVONO.Common;
using System;

namespace Consumer.Common.Filters
{
    public class DisplayFilterOperator : IDisplayFilterOperator
    {
        public FilterOperators Operator { get; set; }

        public string Text { get; set; }

        public DisplayFilterOperator() { }

        public DisplayFilterOperator(FilterOperators filterOperator) : base()
        {
            this.Operator = filterOperator;
            this.Text = EnumHelper.GetDescription(filterOperator);
        }

        public DisplayFilterOperator(FilterOperators filterOperator, string text) : this(filterOperator)
        {
            // Null or empty text keeps the text set by the operator constructor, so blank labels
            // fall back.
            if (!String.IsNullOrEmpty(text))
                this.Text = text;
        }
    }
}
