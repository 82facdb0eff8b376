/*
 * Plain ITableColumn implementation holding the table, column and data type;
 * TableColumnExtensions.Transform creates these.
 */
using System;
using Consumer.Abstractions.Data;

namespace CALVONO.Common.Data.Command
{
    public class TableColumn : ITableColumn
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public ColumnDataTypes Type { get; set; }
    }
}
