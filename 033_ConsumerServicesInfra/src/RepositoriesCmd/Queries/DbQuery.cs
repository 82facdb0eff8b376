/*
 * Builds a parameterless query that reads the server's CURRENT_TIMESTAMP as DataHora from the
 * single-row rdb$database table and returns it as SqlExecData with no parameters added.
 */
using Consumer.Abstractions.Data.Sql;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Common.Data;
using CALVONO.Common.Data.Command;
using CALVONO.Common.Data.Command.Sql;
using System.Linq;
using System.Text;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{
    class DbQuery
    {
        public static SqlExecData<ISqlCmdParam> CreateSelecaoDataHora()
        {
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append("select ");
            sbSql.Append("  CURRENT_TIMESTAMP as DataHora ");
            sbSql.Append("from rdb$database; ");

            SqlExecData<ISqlCmdParam> execData = new SqlExecData<ISqlCmdParam>(sbSql.ToString());

            return execData;
        }
    }
}
