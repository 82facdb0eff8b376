/*
 * Reads Firebird's MON$STATEMENTS monitoring table, listing each statement's attachment,
 * transaction, state, timestamp, SQL text and stat ID in statement ID order. The result is a
 * CommandQuery that holds the text and an alias list tying r to MON$STATEMENTS.
 */
using Consumer.Abstractions.Data.Sql;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Common.Data;
using CALVONO.Common.Data.Command;
using CALVONO.Common.Data.Command.Sql;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{
    public static class FbDbQuery
    {
        #region Firebird Control

        public static CommandQuery CreateSelecaoComandos()
        {
            string sql = @"select
  r.MON$STATEMENT_ID, r.MON$ATTACHMENT_ID,
  r.MON$TRANSACTION_ID, r.MON$STATE,
  r.MON$TIMESTAMP, r.MON$SQL_TEXT,
  r.MON$STAT_ID
from MON$STATEMENTS r
order by
  r.MON$STATEMENT_ID
";

            var result = new CommandQuery();
            result.SqlText = sql;
            result.Aliases = new List<NameAlias>() { new NameAlias("MON$STATEMENTS", "r") };

            return result;
        }

        #endregion
    }
}
