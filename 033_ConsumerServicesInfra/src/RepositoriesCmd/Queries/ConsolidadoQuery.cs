/*
 * Builds parameterized SQL that summarizes one client's orders in PEDIDOS. One query returns the
 * latest opening date; the other returns the order count, the average gap in days and the average
 * total since a start date. Each method returns a SqlCmd with its parameters already added.
 */
using Consumer.Abstractions.Data.Sql;
using CALVONO.Common.Data.Command.Sql;
using System;
using System.Text;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{
    public static class ConsolidadoQuery
    {
        /// <summary>
        /// max returns a single row even when the client has no orders, with UltimoPedidoEm null.
        /// Rows with DATADELETE set are not filtered out here.
        /// </summary>
        public static ISqlCmd CreateSelecaoUltimoPedido(int codCliente)
        {
            var script = new StringBuilder();
            script.AppendLine("select ");
            script.AppendLine("  max(p.DATAABERTURA) as UltimoPedidoEm ");
            script.AppendLine("from PEDIDOS p ");
            script.AppendLine("where ");
            script.AppendLine("  CODIGOCONTATOCLIENTE = @CodigoCliente; ");

            ISqlCmd result = new SqlCmd(script.ToString());
            result.Parameters.Add(new SqlCmdParam("@CodigoCliente", codCliente));
            return result;
        }

        public static ISqlCmd CreateSelecaoConsolidadoPedido(int codCliente, DateTime inicioEm)
        {
            var script = new StringBuilder();
            script.AppendLine("with PedidoInfo as ");
            script.AppendLine("( ");
            script.AppendLine("  select ");
            // Orders are put in sequence by CODIGO, not by date. lag gives null for the first
            // order, which avg skips. For example, orders on day 1, day 11 and day
            // 31 give gaps of 10 and 20, which average to 15.
            script.AppendLine("    datediff(day, lag(p.DATAABERTURA) over (order by p.CODIGO), p.DATAABERTURA) as DiasEntrePedido, ");
            script.AppendLine("    p.VALORTOTAL ");
            script.AppendLine("  from PEDIDOS p ");
            // The where clause is applied before lag is computed, so the first order on or after
            // inicioEm gets a null gap even if the client has an earlier order.
            script.AppendLine("  where ");
            script.AppendLine("    CODIGOCONTATOCLIENTE = @CodigoCliente and ");
            script.AppendLine("    p.DATAABERTURA >= @InicioEm and ");
            script.AppendLine("    p.DATADELETE is null ");
            script.AppendLine(") ");

            // When no orders match, QuantidadePedido is 0 and both averages are null.
            script.AppendLine("select ");
            script.AppendLine("  count(1) as QuantidadePedido, ");
            script.AppendLine("  avg(DiasEntrePedido) as MediaDiasEntrePedido, ");
            script.AppendLine("  avg(VALORTOTAL) as ValorTicketMedio ");
            script.AppendLine("from PedidoInfo ");

            ISqlCmd result = new SqlCmd(script.ToString());
            result.Parameters.Add(new SqlCmdParam("@CodigoCliente", codCliente));
            result.Parameters.Add(new SqlCmdParam("@InicioEm", inicioEm));
            return result;
        }
    }
}
