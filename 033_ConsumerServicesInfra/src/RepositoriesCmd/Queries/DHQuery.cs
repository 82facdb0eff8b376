/*
 * Builds Firebird queries over the delivery hub tables: one picks a provider, the other reads a
 * configuration value for a provider and parameter name. Each returns an ISqlCmd with its
 * parameters attached, and the appended fragments carry trailing spaces so the joined text stays
 * separable.
 */
using Consumer.Abstractions.Data.Sql;
using Consumer.ServiceAbstractions.Services.PedidosOnline;
using CALVONO.Common.Data;
using CALVONO.Common.Data.Command;
using CALVONO.Common.Data.Command.Sql;
using System;
using System.Linq;
using System.Text;
using Consumer.CommonObjects;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{
    public static class DHQuery
    {
        #region Delivery Hub Provider

        /// <summary>
        /// Returns at most one provider: the enabled one with the lowest ID not below
        /// ConstantesPedidoOnline.CodigoInicialProviderDeliveryCustom, through first 1 and order by
        /// ID. It returns no row if none qualifies.
        /// </summary>
        public static ISqlCmd CreateSelecaoDeliveryCustom()
        {
            var bSQL = new StringBuilder();

            bSQL.Append("select first 1 ");
            bSQL.Append("  ID, NAME ");
            bSQL.Append("from DELIVERYHUBPROVIDER ");
            bSQL.Append("where ");
            bSQL.Append("  ID >= @Id and ");
            bSQL.Append("  ENABLED = @Enabled ");
            bSQL.Append("order by ");
            bSQL.Append("  ID; ");

            ISqlCmd cmd = new SqlCmd(bSQL.ToString());

            SqlCmdParam param = new SqlCmdParam("@Id", ConstantesPedidoOnline.CodigoInicialProviderDeliveryCustom);
            cmd.Parameters.Add(param);
            param = new SqlCmdParam("@Enabled", OpcoesSNNumero.Sim);
            cmd.Parameters.Add(param);

            return cmd;
        }

        /// <summary>
        /// Reads VALOR for the given provider and parameter name. Nothing limits the result, so
        /// every matching row comes back.
        /// </summary>
        public static ISqlCmd CreateSelecaoParametroConfig(Int16 providerId, String paramName)
        {
            StringBuilder bSQL = new StringBuilder();

            bSQL.Append("select ");
            bSQL.Append("  VALOR ");
            bSQL.Append("from DELIVERYHUBCONFIG ");
            bSQL.Append("where ");
            bSQL.Append("  PROVIDERID = @ProviderId and ");
            bSQL.Append("  PARAMETRO = @Parametro ");

            ISqlCmd cmd = new SqlCmd(bSQL.ToString());

            SqlCmdParam param = new SqlCmdParam("@ProviderId", providerId);
            cmd.Parameters.Add(param);
            param = new SqlCmdParam("@Parametro", paramName);
            cmd.Parameters.Add(param);

            return cmd;
        }

        #endregion

    }
}
