/*
 * Pairs a table column with the label shown for it when picking a filter, plus an optional
 * description and value options; Id is copied from the column name when the object is built.
 */
using Consumer.Abstractions.Data;
using Consumer.Abstractions.Data.Filters;
using System.Collections.Generic;

namespace Consumer.Common.Filters
{
    public class DisplayFilterColumn : IDisplayFilterColumn
    {
        public string Id { get; set; }

        public string Text { get; set; }

        public string Description { get; set; }

        public ITableColumn Column { get; set; }

        public IEnumerable<KeyValuePair<object, string>> Options { get; set; }

        public DisplayFilterColumn(ITableColumn column, string text)
        {
            // Id is taken once here and does not follow later changes to Column; a null column
            // throws.
            this.Id = column.ColumnName;
            this.Column = column;
            this.Text = text;
        }

        public DisplayFilterColumn(ITableColumn column, string text, string description) : this(column, text)
        {
            this.Description = description;
        }

        public override string ToString()
        {
            // A null Text falls back to the column name.
            return Text ?? Column?.ColumnName;
        }
    }
}
