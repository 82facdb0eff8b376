/*
 * Holds a table's name and alias pair together with its list of column names.
 */
using System.Collections.Generic;

namespace CALVONO.Common.Data.Command.Select
{
    public class TableDefinition
    {
        public NameAlias Alias { get; set; }
        public List<string> Columns { get; set; }
    }
}
