/*
 * Builds parameterized Firebird SQL commands for CRM campaign reports and for linking customers to
 * campaigns. Each static method assembles the text with a StringBuilder, wraps it in an ISqlCmd
 * and adds named parameters that match its placeholders. Nothing runs here and no state is shared,
 * so the methods can be called in any order.
 */
using Consumer.Abstractions.Data.Sql;
using CALVONO.Common.Data;
using CALVONO.Common.Data.Command.Sql;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{
    public static class CrmQuery
    {
        /// <summary>
        /// count(ENVIADOEM) skips null send dates and the iif sum counts them, so QtdEnviado plus
        /// QtdEnviar equals QtdTotal: 10 live links with 6 sent give 10, 6 and 4. Because of the
        /// group by, a campaign with no live links returns no row at all.
        /// </summary>
        public static ISqlCmd CreateSelecaoResumoCampanha(int codCampanha)
        {
            StringBuilder sbSql = new StringBuilder();

            sbSql.AppendLine("select ");
            sbSql.AppendLine("  CODIGOCRMCAMPANHA, ");
            sbSql.AppendLine("  count(1) as QtdTotal, ");
            sbSql.AppendLine("  count(ENVIADOEM) as QtdEnviado, ");
            sbSql.AppendLine("  sum(iif(ENVIADOEM is null, 1, 0)) as QtdEnviar ");
            sbSql.AppendLine("from CRMCAMPANHACLIENTE ");
            sbSql.AppendLine("where ");
            sbSql.AppendLine("  CODIGOCRMCAMPANHA = @CodigoCampanha and ");
            sbSql.AppendLine("  EXCLUIDOEM is null ");
            sbSql.AppendLine("group by ");
            sbSql.AppendLine("  CODIGOCRMCAMPANHA; ");

            ISqlCmd cmd = new SqlCmd(sbSql.ToString());
            cmd.Parameters.Add(new SqlCmdParam("@CodigoCampanha", codCampanha));

            return cmd;
        }

        /// <summary>
        /// Counts distinct campaigns, segments and customers among sends whose ENVIADOEM lies in
        /// the inclusive range. With no group by the query returns one row, holding zeros when
        /// nothing was sent.
        /// </summary>
        public static ISqlCmd CreateSelecaoInfoCampanhaEnvio(DateTime inicioEm, DateTime terminoEm)
        {
            StringBuilder sbSql = new StringBuilder();

            sbSql.AppendLine("select ");
            sbSql.AppendLine("  count(distinct camp.CODIGO) as QtdCampanha, ");
            sbSql.AppendLine("  count(distinct camp.CODIGOCRMSEGMENTO) as QtdSegmento, ");
            sbSql.AppendLine("  count(distinct env.CODIGOCLIENTE) as QtdCliente ");
            sbSql.AppendLine("from CRMCAMPANHAENVIO env ");
            sbSql.AppendLine("inner join CRMCAMPANHA camp on camp.CODIGO = env.CODIGOCRMCAMPANHA ");
            sbSql.AppendLine("where ");
            sbSql.AppendLine("  env.ENVIADOEM >= @InicioEm and ");
            sbSql.AppendLine("  env.ENVIADOEM <= @TerminoEm ");

            ISqlCmd cmd = new SqlCmd(sbSql.ToString());
            cmd.Parameters.Add(new SqlCmdParam("@InicioEm", inicioEm));
            cmd.Parameters.Add(new SqlCmdParam("@TerminoEm", terminoEm));

            return cmd;
        }

        /// <summary>
        /// For customers sent something in the range, counts the orders opened within seven days of
        /// that customer's first send and sums their VALORTOTAL, with SomaValor falling back to 0.
        /// </summary>
        public static ISqlCmd CreateSelecaoInfoCampanhaPedido(DateTime inicioEm, DateTime terminoEm)
        {
            StringBuilder sbSql = new StringBuilder();

            // Takes each customer's earliest send in the range from both send tables. ClienteEnvio
            // then keeps the earlier of the two dates, e.g. day 1 over day 3.
            sbSql.AppendLine("with EnvioData as ");
            sbSql.AppendLine("( ");
            sbSql.AppendLine("  select ");
            sbSql.AppendLine("    CODIGOCLIENTE,  ");
            sbSql.AppendLine("    min(ENVIADOEM) as ENVIADOEM ");
            sbSql.AppendLine("  from CRMCAMPANHAENVIO ");
            sbSql.AppendLine("  where ");
            sbSql.AppendLine("    ENVIADOEM >= @InicioEm and ");
            sbSql.AppendLine("    ENVIADOEM <= @TerminoEm ");
            sbSql.AppendLine("  group by ");
            sbSql.AppendLine("    CODIGOCLIENTE  ");
            sbSql.AppendLine("  union ");
            sbSql.AppendLine("  select ");
            sbSql.AppendLine("    CODIGOCLIENTE,  ");
            sbSql.AppendLine("    min(ENVIADOEM) as ENVIADOEM ");
            sbSql.AppendLine("  from CRMCAMPANHACLIENTE ");
            sbSql.AppendLine("  where ");
            sbSql.AppendLine("    ENVIADOEM >= @InicioEm and ");
            sbSql.AppendLine("    ENVIADOEM <= @TerminoEm ");
            sbSql.AppendLine("  group by ");
            sbSql.AppendLine("    CODIGOCLIENTE  ");
            sbSql.AppendLine("), ");
            sbSql.AppendLine("ClienteEnvio as ");
            sbSql.AppendLine("( ");
            sbSql.AppendLine("  select ");
            sbSql.AppendLine("    CODIGOCLIENTE, ");
            sbSql.AppendLine("    min(ENVIADOEM) as ENVIADOEM ");
            sbSql.AppendLine("  from EnvioData ");
            sbSql.AppendLine("  group by ");
            sbSql.AppendLine("    CODIGOCLIENTE ");
            sbSql.AppendLine(") ");
            sbSql.AppendLine("select ");
            sbSql.AppendLine("  count(distinct env.CODIGOCLIENTE) as QtdCliente, ");
            sbSql.AppendLine("  count(ped.CODIGO) as QtdPedido, ");
            sbSql.AppendLine("  coalesce(sum(ped.VALORTOTAL), 0) as SomaValor ");
            sbSql.AppendLine("from ClienteEnvio env ");
            sbSql.AppendLine("inner join CONTATOS cli on cli.CODIGO = env.CODIGOCLIENTE ");
            // A customer with no order keeps one row with a null ped.CODIGO. count(ped.CODIGO)
            // skips that row, while the customer count still includes it.
            sbSql.AppendLine("left join PEDIDOS ped on ped.CODIGOCONTATOCLIENTE = cli.CODIGO ");
            sbSql.AppendLine("where ");
            sbSql.AppendLine("  ( ");
            // And binds tighter than or, so a row passes when the order is undeleted and opened
            // between the send and @Dias days later, or when there is no order. A first send at
            // day 1 10:00 with @Dias 7 admits orders up to day 8 10:00. Customers whose orders all
            // fall outside that window are dropped.
            sbSql.AppendLine("    ped.DATAABERTURA >= env.ENVIADOEM and ");
            sbSql.AppendLine("    ped.DATAABERTURA <= dateadd (@Dias day to env.ENVIADOEM) and ");
            sbSql.AppendLine("    ped.DATADELETE is null or ");
            sbSql.AppendLine("    ped.CODIGO is null ");
            sbSql.AppendLine("  ); ");

            ISqlCmd cmd = new SqlCmd(sbSql.ToString());
            cmd.Parameters.Add(new SqlCmdParam("@InicioEm", inicioEm));
            cmd.Parameters.Add(new SqlCmdParam("@TerminoEm", terminoEm));
            cmd.Parameters.Add(new SqlCmdParam("@Dias", 7));

            return cmd;
        }

        /// <summary>
        /// Returns one row per calendar date with the distinct customers sent to and the sends
        /// made, plus the orders and order value from customers ever sent to, over campaigns
        /// starting on or after inicioEm. diasValidade pushes each end date: a TERMINOEM on the
        /// 10th with 7 becomes the 17th. With no end date and no deletion date, current_timestamp
        /// is used.
        /// </summary>
        internal static ISqlCmd CreateSelecaoInfoCampanhaData(DateTime inicioEm, Byte diasValidade)
        {
            var bSql = new StringBuilder();

            // Orders are counted from the earliest INICIOEM to the latest adjusted end over all
            // selected campaigns. The full join on date keeps days that have only sends or only
            // orders, and coalesce turns the missing side into 0.
            bSql.Append("\r\nwith CampanhaInfo as\r\n(\r\n  select\r\n    CODIGO, INICIOEM, \r\n    case \r\n      when TERMINOEM is not null then dateadd (@DiasValidade day to TERMINOEM)\r\n      when EXCLUIDOEM is not null then dateadd (@DiasValidade day to EXCLUIDOEM)\r\n      else current_timestamp\r\n    end as TERMINOEM\r\n  from CRMCAMPANHA\r\n  where\r\n    INICIOEM >= @InicioEm\r\n),\r\nClienteEnviado as\r\n(\r\n  select distinct\r\n    CODIGOCLIENTE\r\n  from CRMCAMPANHAENVIO env\r\n  inner join CampanhaInfo info on info.CODIGO = env.CODIGOCRMCAMPANHA\r\n  union\r\n  select distinct\r\n    CODIGOCLIENTE\r\n  from CRMCAMPANHACLIENTE cli\r\n  inner join CampanhaInfo info on info.CODIGO = cli.CODIGOCRMCAMPANHA\r\n  where\r\n    ENVIADOEM is not null\r\n),\r\nInfoEnvio as  \r\n(  \r\n  select\r\n    DATAENVIO,\r\n    count(distinct CODIGOCLIENTE) as QtdCliente,\r\n    sum(QTDENVIO) as QtdEnvio\r\n  from\r\n  (\r\n    select\r\n      CODIGOCLIENTE,\r\n      cast(ENVIADOEM as date) as DATAENVIO,\r\n      count(1) as QTDENVIO\r\n    from CRMCAMPANHAENVIO env\r\n    inner join CampanhaInfo info on info.CODIGO = env.CODIGOCRMCAMPANHA\r\n    group by  \r\n      CODIGOCLIENTE,\r\n      cast(ENVIADOEM as date)\r\n    union all  \r\n    select\r\n      CODIGOCLIENTE,\r\n      cast(ENVIADOEM as date) as DATAENVIO,\r\n      count(1) as QTDENVIO\r\n    from CRMCAMPANHACLIENTE cli\r\n    inner join CampanhaInfo info on info.CODIGO = cli.CODIGOCRMCAMPANHA\r\n    where\r\n      ENVIADOEM is not null\r\n    group by  \r\n      CODIGOCLIENTE,\r\n      cast(ENVIADOEM as date)\r\n  ) clitmp\r\n  group by\r\n    DATAENVIO\r\n),\r\nPedidoPeriodo as \r\n( \r\n  select \r\n    cast(DATAABERTURA as date) as DATAABERTURA, \r\n    count(1) as QTDPEDIDO, \r\n    sum(coalesce(VALORTOTAL, 0)) as SOMATOTAL \r\n  from PEDIDOS ped\r\n  inner join ClienteEnviado cli on cli.CODIGOCLIENTE = ped.CODIGOCONTATOCLIENTE\r\n  where \r\n    ped.DATAABERTURA >= (select min(INICIOEM) from CampanhaInfo) and\r\n    ped.DATAABERTURA <= (select max(TERMINOEM) from CampanhaInfo) and\r\n    DATADELETE is null\r\n  group by \r\n    cast(DATAABERTURA as date) \r\n) \r\nselect  \r\n  coalesce(env.DATAENVIO, pp.DATAABERTURA) as DataEnvio, \r\n  coalesce(sum(env.QTDCLIENTE), 0) as QtdCliente,\r\n  coalesce(sum(env.QTDENVIO), 0) as QtdEnvio, \r\n  coalesce(sum(pp.QTDPEDIDO), 0) as QtdPedido, \r\n  coalesce(sum(pp.SOMATOTAL), 0) as SomaValor \r\nfrom InfoEnvio env  \r\nfull join PedidoPeriodo pp on pp.DATAABERTURA = env.DATAENVIO \r\ngroup by  \r\n  coalesce(env.DATAENVIO, pp.DATAABERTURA) \r\norder by \r\n  DataEnvio; ");

            ISqlCmd cmd = new SqlCmd(bSql.ToString());
            cmd.Parameters.Add(new SqlCmdParam("@InicioEm", inicioEm));
            cmd.Parameters.Add(new SqlCmdParam("@DiasValidade", diasValidade));

            return cmd;
        }

        /// <summary>
        /// Lists, by name, the campaigns that have a live link to the customer and whose status is
        /// among statusCampanha.
        /// </summary>
        internal static ISqlCmd CreateSelecaoCampanhaCliente(Int32 codCliente, Int16[] statusCampanha)
        {
            IList<Int16> statusCampanhaList = statusCampanha;

            // The helper returns an SQL fragment for ca.CODIGOCRMSTATUSCAMPANHA and the named
            // parameters it uses. The fragment goes into the where clause and the loop below adds
            // those parameters, so both must come from the same result.
            FilterParameterResult<Int16> statusIn =
                ListQueryFilterParameter.GenerateInFilterParameter("ca", "CODIGOCRMSTATUSCAMPANHA", statusCampanhaList);

            var bSql = new StringBuilder();

            bSql.AppendLine("select  ");
            bSql.AppendLine("  ca.CODIGO, ca.NOME ");
            bSql.AppendLine("from CRMCAMPANHACLIENTE cli ");
            bSql.AppendLine("inner join CRMCAMPANHA ca on ca.CODIGO = cli.CODIGOCRMCAMPANHA ");
            bSql.AppendLine("where  ");
            bSql.AppendLine("  cli.CODIGOCLIENTE = @CodigoCliente and ");
            bSql.AppendLine("  cli.EXCLUIDOEM is null and ");
            bSql.AppendLine("  " + statusIn.Sql + " ");
            bSql.AppendLine("order by ");
            bSql.AppendLine("  ca.NOME; ");

            ISqlCmd cmd = new SqlCmd(bSql.ToString());
            cmd.Parameters.Add(new SqlCmdParam("@CodigoCliente", codCliente));

            foreach (var kp in statusIn.Parameters)
            {
                cmd.Parameters.Add(new SqlCmdParam(kp.Key, kp.Value));
            }

            return cmd;
        }


        /// <summary>
        /// Inserts the campaign and customer link only when no live link between them exists, so
        /// the affected count is 1 for a new link and 0 otherwise.
        /// </summary>
        public static ISqlCmd CreateInsercaoCampanhaCliente(int codCampanha, int codCliente)
        {
            var bSql = new StringBuilder();

            bSql.AppendLine("insert into CRMCAMPANHACLIENTE (CODIGOCRMCAMPANHA, CODIGOCLIENTE) ");
            // The casts give the two parameters in the select list a declared integer type for the
            // server.
            bSql.AppendLine("select cast(@CodigoCampanha as integer), cast(@CodigoCliente as integer) ");
            // RDB$DATABASE is Firebird's single-row system table, so the select yields one row
            // when not exists holds and none otherwise.
            bSql.AppendLine("from RDB$DATABASE ");
            // A link with EXCLUIDOEM set does not block the insert, so a removed customer can be
            // linked again.
            bSql.AppendLine("where not exists ( ");
            bSql.AppendLine("  select 1 from CRMCAMPANHACLIENTE cli ");
            bSql.AppendLine("  where ");
            bSql.AppendLine("    cli.CODIGOCRMCAMPANHA = @CodigoCampanha and ");
            bSql.AppendLine("    cli.CODIGOCLIENTE = @CodigoCliente and ");
            bSql.AppendLine("    cli.EXCLUIDOEM is null) ");

            ISqlCmd cmd = new SqlCmd(bSql.ToString());
            cmd.Parameters.Add(new SqlCmdParam("@CodigoCampanha", codCampanha));
            cmd.Parameters.Add(new SqlCmdParam("@CodigoCliente", codCliente));

            return cmd;
        }
    }
}
