/*
 * Looks up PROVIDERORIGIN for a local order by following ORDERINTEGRATIONLOCALLINK from the order
 * code to its ORDERINTEGRATION row, and returns it under the name PROVIDERID. The inner join
 * yields no row for an order without a link and one row per link otherwise.
 */
using Consumer.Abstractions.Data.Sql;
using CALVONO.Common.Data.Command;
using System.Text;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{
    public static class OrderIntegrationQuery
    {
        public static SqlExecData<ISqlCmdParam> CreateSelecaoProviderInfoPedido(int codPedido)
        {
            var bSQL = new StringBuilder();

            bSQL.Append("select ");
            bSQL.Append("  od.PROVIDERORIGIN as PROVIDERID ");
            bSQL.Append("from ORDERINTEGRATIONLOCALLINK oll ");
            bSQL.Append("inner join ORDERINTEGRATION od on od.ID = oll.ORDERINTEGRATIONID ");
            bSQL.Append("where ");
            bSQL.Append("  oll.LOCALORDERID = @CodPedido");

            var cmd = new SqlExecData<ISqlCmdParam>(bSQL.ToString());
            ISqlCmdParam param = new CALVONO.Common.Data.Command.Sql.SqlCmdParam("@CodPedido", codPedido);
            cmd.Parameters.Add(param);

            return cmd;
        }
    }
}
