/*
 * SqlCmd holds SQL text with its parameters, and CommandQuery holds a base query with its table
 * aliases; both start with empty lists so callers can add items without null checks.
 */
using System.Collections.Generic;
using Consumer.Abstractions.Data.Sql;

namespace CALVONO.Common.Data.Command.Sql
{
    public class SqlCmd : ISqlCmd
    {
        public string SqlText { get; set; }
        public List<ISqlCmdParam> Parameters { get; set; }

        public SqlCmd()
        {
            Parameters = new List<ISqlCmdParam>();
        }

        public SqlCmd(string sqlText)
            : this()
        {
            SqlText = sqlText;
        }
    }
    
    public class CommandQuery
    {
        public string SqlText { get; set; }
        public IList<NameAlias> Aliases { get; set; }

        public CommandQuery()
        {
            Aliases = new List<NameAlias>();
        }
    }
}
