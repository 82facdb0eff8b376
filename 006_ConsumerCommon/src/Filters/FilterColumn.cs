/*
 * Plain table and column description used as the column in filter items, printed as Table.Column.
 */
using Consumer.Abstractions.Data;
using System;

namespace Consumer.Common.Filters
{
    public class FilterColumn : ITableColumn
    {
        public string TableName { get; set; }

        public string ColumnName { get; set; }

        public ColumnDataTypes Type { get; set; }

        public FilterColumn()
        { }

        public FilterColumn(string table, string column, ColumnDataTypes type)
        {
            this.TableName = table;
            this.ColumnName = column;
            this.Type = type;
        }

        public override string ToString()
        {
            return $"{TableName}.{ColumnName}";
        }

        public static bool Compare(FilterColumn a, FilterColumn b)
        {
            bool retorno = false;
            // Both names are compared ignoring case, so Orders.ID matches orders.id; Type is not
            // compared, and null arguments throw.
            if ((String.Compare(a.TableName, b.TableName, true) == 0) && (String.Compare(a.ColumnName, b.ColumnName, true) == 0))
                retorno = true;

            return (retorno);
        }
    }
}
