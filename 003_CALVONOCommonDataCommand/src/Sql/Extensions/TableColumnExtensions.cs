/*
 * Maps a column's table name to its alias, using the first NameAlias whose Name matches it,
 * ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Consumer.Abstractions.Data;

namespace CALVONO.Common.Data.Command.Sql.Extensions
{
    public static class TableColumnExtensions
    {
        public static ITableColumn Transform(this ITableColumn self, IList<NameAlias> aliases)
        {
            NameAlias temp = aliases.Where(r => r.Name.Equals(self.TableName, StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();
            // Without a match the same instance is returned; otherwise a new TableColumn is built
            // with the alias as table name, and its Type is left at the default.
            if (temp == null)
            {
                return self;
            }
            
            TableColumn response = new TableColumn()
            {
                TableName = temp.Alias,
                ColumnName = self.ColumnName,
            };
                
            return response;
        }
    }
}
