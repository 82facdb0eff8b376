using Consumer.Abstractions.Data.Sql;
using CALVONO.Common.Data.Command;
using CALVONO.Common.Data.Command.Sql;
using CALVONO.Common.Data.Tables.Sql;
using CALVONO.Entities.Abastract.Database;
using System.Linq;
using System.Text;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{
    public static class PedidoItemQuery
    {
        #region Resumo Itens

        /// <summary>
        /// Returns exactly one row even for an order with no items: 0 for QUANTIDADE and null for
        /// SOMATOTAL, because sum over no rows is null.
        /// </summary>
        public static ISqlCmd CreateSelecaoResumoItens(int codPedido)
        {
            StringBuilder bSQL = new StringBuilder();

            bSQL.Append("select ");
            bSQL.Append("  count(CODIGO) as QUANTIDADE, ");
            // Items with a null total add 0 to the sum.
            bSQL.Append("  sum(coalesce(VALORTOTAL, 0)) as SOMATOTAL ");
            bSQL.Append("from ITENSPEDIDO ");
            bSQL.Append("where ");
            bSQL.Append("  CODIGOPEDIDO = @CodigoPedido ");

            ISqlCmd cmd = new SqlCmd(bSQL.ToString());

            SqlCmdParam param = new CALVONO.Common.Data.Command.Sql.SqlCmdParam("@CodigoPedido", codPedido);
            cmd.Parameters.Add(param);

            return cmd;
        }

        #endregion

        #region Soma Itens Principais

        /// <summary>
        /// Sums VALORTOTAL of the order's items that have no parent and are not deleted; SOMATOTAL
        /// is null when there is no such item.
        /// </summary>
        public static ISqlCmd CreateSomaItensPrincipais(int codPedido)
        {
            StringBuilder bSQL = new StringBuilder();

            bSQL.Append("select ");
            bSQL.Append("  sum(VALORTOTAL) as SOMATOTAL ");
            bSQL.Append("from ITENSPEDIDO ");
            bSQL.Append("where ");
            bSQL.Append("  CODIGOPEDIDO = @CodigoPedido and ");
            bSQL.Append("  CODIGOPAI is null and ");
            bSQL.Append("  DATADELETE is null ");

            ISqlCmd cmd = new SqlCmd(bSQL.ToString());
            cmd.Parameters.Add(new SqlCmdParam("@CodigoPedido", codPedido));

            return cmd;
        }

        #endregion
    }
}
