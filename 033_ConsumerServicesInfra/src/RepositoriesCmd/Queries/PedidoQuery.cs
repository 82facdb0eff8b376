/*
 * Builds the SQL for order lookups and JSON cleanup against a Firebird database, in three shapes.
 * The methods returning CommandQuery give a bare select with no where or order clause, paired with
 * an Aliases list naming each table and the alias the text uses for it. The ISqlCmd methods return
 * complete statements whose inputs travel as SqlCmdParam parameters. The ObterLimpezaJson methods
 * return SqlExecData updates with FbParameter values, each clearing exactly what one of the three
 * exists tests in CreateSelecaoPedidoRemoverJson looks for.
 */
using Consumer.Abstractions.Data.Sql;
using FirebirdSql.Data.FirebirdClient;
using System;
using BD = CALVONO.Common.Data.Command;
using Fb = FirebirdSql.Data.FirebirdClient;
using CALVONO.Common.Data.Command.Sql;
using System.Collections.Generic;
using System.Text;

namespace Consumer.Services.Infra.RepositoriesCmd.Queries
{
    /// <summary>
    /// Holds no state: every method builds a new command object per call, so changing a returned
    /// command leaves later calls untouched.
    /// </summary>
    public static class PedidoQuery
    {
        #region Pedidos

        /// <summary>
        /// Base order select over PEDIDOS alone; p.NOME is exposed as OBSERVACAOPEDIDO, the same
        /// name the delivery select uses, so both results carry that column under one name.
        /// </summary>
        public static BD.Sql.CommandQuery CreateSelecaoPedido()
        {
            const string QUERY = "select " +
                                 "  p.CODIGO, p.NUMERO, " +
                                 "  p.DATAABERTURA, p.DATAFECHAMENTO, " +
                                 "  p.DATADELETE, " +
                                 "  p.SENHA, p.CONTASOLICITADA, " +
                                 "  p.NOME as OBSERVACAOPEDIDO, " +
                                 "  p.VALORTOTALITENS, p.VALORTOTAL " +
                                 "from PEDIDOS p ";

            return new CommandQuery
            {
                SqlText = QUERY,
                Aliases = new List<BD.NameAlias>
                {
                     new BD.NameAlias("PEDIDOS", "p")
                }
            };
        }

        /// <summary>
        /// The two inner joins drop any order lacking a DELIVERY row or a matching PEDIDOORIGEM;
        /// the other eight tables are left-joined, so their columns come back NULL when absent,
        /// e.g. DISPLAYID and PROVIDERNAME for an order with no ORDERINTEGRATIONLOCALLINK row. An
        /// order with two PEDIDOGRUPOENTREGA rows, or linked to two integrations, appears once per
        /// combination.
        /// </summary>
        public static BD.Sql.CommandQuery CreateSelecaoPedidoDelivery()
        {
            // Column aliases keep names unique across joined tables: p.NOME becomes
            // OBSERVACAOPEDIDO beside d.NOME, d.NUMERO becomes ENDNUMERO beside p.NUMERO, and
            // te.DESCRICAO and orig.DESCRICAO become DESCRICAOTIPOENTREGA and DESCRICAOORIGEM
            // instead of sharing one name.
            const string QUERY = "select " +
                                 "  p.CODIGO, p.NUMERO, " +
                                 "  p.DATAABERTURA, p.DATAFECHAMENTO, " +
                                 "  p.DATADELETE, " +
                                 "  p.SENHA, p.CONTASOLICITADA, " +
                                 "  p.NOME as OBSERVACAOPEDIDO, " +
                                 "  p.VALORENTREGA, p.VALORTOTALITENS, " +
                                 "  p.VALORTOTAL, " +
                                 "  p.TOTALDESCONTO, " +
                                 "  p.CODIGOCOLABORADOR as CODIGOENTREGADOR, " +
                                 "  p.CODIGOPEDIDOORIGEM, " +
                                 "  pge.CODIGOGRUPOENTREGA, " +

                                 "  d.NOME, d.FONEPRINCIPAL, " +
                                 "  d.ENDERECO, d.BAIRRO, " +
                                 "  d.CIDADE, d.CEP, " +
                                 "  d.UF, d.COMPLEMENTO, " +
                                 "  d.REFERENCIA, d.NUMERO as ENDNUMERO, " +
                                 "  d.STATUS, d.CODIGOTIPOENTREGA, " +
                                 "  d.CODIGOTAXAENTREGA, d.AGENDADO, " +
                                 "  d.PREPAROPREVISTOEM, d.PREPAROINICIADOEM, " +
                                 "  d.SAIUENTREGAEM, d.PRONTOPARARETIRADAEM, " +
                                 "  d.ENTREGAPREVISTAEM, d.ENTREGUEEM, " +
                                 "  d.RETIRADAPREVISTAEM, d.RETIRADOEM, " +
                                 "  d.CODIGOCONTATO as CODIGOCONTATOCLIENTE, " +
                                 "  d.OBSERVACAO as OBSERVACAODELIVERY, " +
                                 "  te.DESCRICAO as DESCRICAOTIPOENTREGA, " +
                                 "  ent.NOME as NOMEENTREGADOR, " +
                                 "  ende.LAT, ende.LON, " +
                                 "  oi.DISPLAYID, " +
                                 "  orig.DESCRICAO as DESCRICAOORIGEM, " +
                                 "  dhp.NAME as PROVIDERNAME " +
                                 "from PEDIDOS p " +
                                 "inner join DELIVERY d on d.CODIGOPEDIDO = p.CODIGO " +
                                 "inner join PEDIDOORIGEM orig on orig.CODIGO = p.CODIGOPEDIDOORIGEM " +
                                 "left join TIPOENTREGA te on te.CODIGO = d.CODIGOTIPOENTREGA " +
                                 "left join ENDERECO ende on ende.CODIGO = d.CODIGOENDERECO " +
                                 "left join PEDIDOGRUPOENTREGA pge on pge.CODIGOPEDIDO = p.CODIGO " +
                                 "left join CONTATOS ent on ent.CODIGO = p.CODIGOCOLABORADOR " +
                                 "left join ORDERINTEGRATIONLOCALLINK oilink on oilink.LOCALORDERID = p.CODIGO " +
                                 "left join ORDERINTEGRATION oi on oi.ID = oilink.ORDERINTEGRATIONID " +
                                 "left join DELIVERYHUBPROVIDER dhp on dhp.ID = oi.PROVIDERORIGIN ";

            // Ten entries, matching the ten tables in the FROM clause above, each with the alias
            // the text uses.
            return new CommandQuery
            {
                SqlText = QUERY,
                Aliases = new List<BD.NameAlias>
                {
                    new BD.NameAlias("PEDIDOS", "p"),
                    new BD.NameAlias("DELIVERY", "d"),
                    new BD.NameAlias("PEDIDOORIGEM", "orig"),
                    new BD.NameAlias("TIPOENTREGA", "te"),
                    new BD.NameAlias("ENDERECO", "ende"),
                    new BD.NameAlias("PEDIDOGRUPOENTREGA", "pge"),
                    new BD.NameAlias("CONTATOS", "ent"),
                    new BD.NameAlias("ORDERINTEGRATIONLOCALLINK", "oilink"),
                    new BD.NameAlias("ORDERINTEGRATION", "oi"),
                    new BD.NameAlias("DELIVERYHUBPROVIDER", "dhp")
                }
            };
        }

        public static BD.Sql.CommandQuery CreateSelecaoPedidoCodigo()
        {
            const string QUERY = "select " +
                                 "  p.CODIGO from PEDIDOS p";

            return new CommandQuery
            {
                SqlText = QUERY,
                Aliases = new List<BD.NameAlias>
                {
                     new BD.NameAlias("PEDIDOS", "p")
                }
            };
        }

        /// <summary>
        /// FIRST 1 caps the result at one row; with no order by in the text, which order's code
        /// comes back is not fixed by this query.
        /// </summary>
        public static BD.Sql.CommandQuery CreateSelecaoPedidoCodigoPrimeiro()
        {
            const string QUERY = "select " +
                                 "  first 1 p.CODIGO from PEDIDOS p";

            return new CommandQuery
            {
                SqlText = QUERY,
                Aliases = new List<BD.NameAlias>
                {
                     new BD.NameAlias("PEDIDOS", "p")
                }
            };
        }

        /// <summary>
        /// Finds delivery orders that still hold integration JSON in any of three places: a
        /// non-null IFOODPEDIDO.JSON, a non-null MELDANIAPEDIDO.JSON, or a linked
        /// ORDERINTEGRATIONJSON row whose ORIGINALJSON and PROCESSEDJSON are both non-empty.
        /// </summary>
        public static BD.Sql.CommandQuery CreateSelecaoPedidoRemoverJson()
        {
            // The inner select is wrapped as derived table tbl, so conditions added around it see
            // only tbl.CODIGO, tbl.CODIGOPEDIDOORIGEM and tbl.DATAFECHAMENTO. A NULL ORIGINALJSON
            // fails <> '' under SQL's three-valued logic, so an integration row counts only when
            // both columns hold text.
            const string QUERY = "select " +
                                 "  CODIGO, CODIGOPEDIDOORIGEM, DATAFECHAMENTO " +
                                 "from ( " +
                                 "  select " +
                                 "     p.CODIGO, p.CODIGOPEDIDOORIGEM, " +
                                 "     p.DATAFECHAMENTO " +
                                 "  from PEDIDOS p " +
                                 "  inner join DELIVERY d on d.CODIGOPEDIDO = p.CODIGO " +

                                 "  where " +
                                 "    ( " +
                                 "      exists " +
                                 "      ( " +
                                 "        select 1 " +
                                 "        from IFOODPEDIDO ifp " +
                                 "        where " +
                                 "          ifp.CODIGOPEDIDOCONSUMER = p.CODIGO and " +
                                 "          ifp.JSON is not null" +
                                 "      ) or  " +

                                 "      exists " +
                                 "      ( " +
                                 "        select 1 " +
                                 "        from MELDANIAPEDIDO mdp " +
                                 "        where " +
                                 "          mdp.CODIGOPEDIDOCONSUMER = p.CODIGO and " +
                                 "          mdp.JSON is not null" +
                                 "     ) or  " +

                                 "      exists " +
                                 "      ( " +
                                 "        select 1 " +
                                 "        from ORDERINTEGRATIONLOCALLINK oilink " +
                                 "        join ORDERINTEGRATIONJSON oijson on oijson.ORDERINTEGRATIONID = oilink.ORDERINTEGRATIONID " +
                                 "        where " +
                                 "          oilink.LOCALORDERID = p.CODIGO and " +
                                 "          oijson.ORIGINALJSON <> '' and " +
                                 "          oijson.PROCESSEDJSON <> ''" +
                                 "      )  " +
                                 "   )) tbl ";

            // The one alias entry is for the derived table tbl, listed as Pedidos; p, d and the
            // subquery aliases are not visible outside tbl.
            return new CommandQuery
            {
                SqlText = QUERY,
                Aliases = new List<BD.NameAlias>
                {
                     new BD.NameAlias("Pedidos", "tbl")
                }
            };
        }
        #endregion

        #region Item de Pedido

        public static BD.Sql.CommandQuery CreateSelecaoItensPedido()
        {
            const string QUERY = "select " +
                                 "  ip.CODIGO from ITENSPEDIDO ip";

            return new CommandQuery
            {
                SqlText = QUERY,
                Aliases = new List<BD.NameAlias>
                {
                     new BD.NameAlias("ITENSPEDIDO", "ip")
                }
            };
        }

        #endregion

        /// <summary>
        /// Reads the TAG of one order; a CODIGO with no matching order gives no rows rather than a
        /// NULL.
        /// </summary>
        public static ISqlCmd CreateSelecaoTag(int codPedido)
        {
            var cmd = new StringBuilder();

            cmd.Append("select ");
            cmd.Append("  TAG ");
            cmd.Append("from PEDIDOS ");
            cmd.Append("where ");
            cmd.Append("  CODIGO = @Codigo ");

            var sqlCmd = new SqlCmd(cmd.ToString());

            // codPedido travels as the @Codigo parameter instead of being written into the text,
            // so the SQL string is the same for every order.
            ISqlCmdParam codPedidoParam = new SqlCmdParam("@Codigo", codPedido);
            sqlCmd.Parameters.Add(codPedidoParam);

            return sqlCmd;
        }

        /// <summary>
        /// Same shape as CreateSelecaoTag, reading CONTASOLICITADA instead of TAG.
        /// </summary>
        public static ISqlCmd CreateSelecaoContaSolicitada(int codPedido)
        {
            var cmd = new StringBuilder();

            cmd.Append("select ");
            cmd.Append("  CONTASOLICITADA ");
            cmd.Append("from PEDIDOS ");
            cmd.Append("where ");
            cmd.Append("  CODIGO = @Codigo ");

            var sqlCmd = new SqlCmd(cmd.ToString());

            ISqlCmdParam codPedidoParam = new SqlCmdParam("@Codigo", codPedido);
            sqlCmd.Parameters.Add(codPedidoParam);

            return sqlCmd;
        }

        /// <summary>
        /// Fixed text with no parameters; each call returns a new SqlCmd over the same statement.
        /// </summary>
        public static ISqlCmd CreateSelecaoSenhaUnica()
        {
            var cmd = new StringBuilder();

            cmd.Append("SELECT NOVASENHA FROM GERASENHAUNICA");

            var sqlCmd = new SqlCmd(cmd.ToString());

            return sqlCmd;
        }

        /// <summary>
        /// Lists the products a client bought most often since inicioEm, inclusive, up to primeiros
        /// rows, ranked by item rows per CODIGOPRODUTODETALHE. count(QUANTIDADE) counts rows with a
        /// non-null quantity, not the amount: items of quantity 2, 1 and 5 for one product give
        /// QTDCOMPRA 3, not 8.
        /// </summary>
        public static ISqlCmd CreateSelecaoMaisComprado(int codCliente, DateTime inicioEm, int primeiros)
        {
            // Deleted orders and deleted items are skipped, and only item types 1, 3, 5 and 7
            // count; products tied on QTDCOMPRA at the @Pegar cutoff have no tie-break, so which
            // of them appear can vary.
            var sqlCmd = new SqlCmd(@"
select first @Pegar
  ip.CODIGOPRODUTODETALHE, 
  count(QUANTIDADE) as QTDCOMPRA
from ITENSPEDIDO ip
inner join PEDIDOS ped on ped.CODIGO = ip.CODIGOPEDIDO
where
  ped.CODIGOCONTATOCLIENTE = @CodigoCliente and
  ped.DATAABERTURA >= @InicioEm and
  ped.DATADELETE is null and
  ip.DATADELETE is null and
  ip.CODIGOITEMPEDIDOTIPO in (1, 3, 5, 7)
group by
  ip.CODIGOPRODUTODETALHE
order by
  QTDCOMPRA desc; ");

            sqlCmd.Parameters.Add(new SqlCmdParam("@CodigoCliente", codCliente));
            sqlCmd.Parameters.Add(new SqlCmdParam("@InicioEm", inicioEm));
            sqlCmd.Parameters.Add(new SqlCmdParam("@Pegar", primeiros));

            return sqlCmd;
        }

        #region Limpeza de JSON

        /// <summary>
        /// Sets ORIGINALJSON and PROCESSEDJSON to '' rather than NULL on each ORDERINTEGRATIONJSON
        /// row linked to the order. Rows with either column already empty are left alone, so a
        /// second run updates zero rows and the order then fails the &lt;&gt; '' test in
        /// CreateSelecaoPedidoRemoverJson.
        /// </summary>
        public static BD.SqlExecData<Fb.FbParameter> ObterLimpezaJsonOrderIntegration(int codPedido)
        {
            var cmd = new StringBuilder();

            cmd.Append("update ORDERINTEGRATIONJSON set ");
            cmd.Append("  ORIGINALJSON = '', ");
            cmd.Append("  PROCESSEDJSON = '' ");
            cmd.Append("where ");
            cmd.Append("  exists ");
            cmd.Append("  ( ");
            cmd.Append("    select 1 ");
            cmd.Append("    from ORDERINTEGRATIONLOCALLINK oll ");
            cmd.Append("    where ");
            cmd.Append("      oll.LOCALORDERID = @CodPedido and ");
            // Ties the subquery to the row being updated by naming ORDERINTEGRATIONJSON directly,
            // since the update target has no alias.
            cmd.Append("      oll.ORDERINTEGRATIONID = ORDERINTEGRATIONJSON.ORDERINTEGRATIONID ");
            cmd.Append("  ) and ");
            cmd.Append("  ORIGINALJSON <> '' and ");
            cmd.Append("  PROCESSEDJSON <> '' ");

            var cmdParam = new Fb.FbParameter("@CodPedido", codPedido);

            // Parameters = { cmdParam } is a collection initializer: it calls Add on the
            // collection SqlExecData already holds instead of assigning a new one.
            return new BD.SqlExecData<Fb.FbParameter>(cmd.ToString())
            {
                Parameters = { cmdParam }
            };
        }

        /// <summary>
        /// Sets IFOODPEDIDO.JSON to NULL for the order's rows that still have it; the is not null
        /// filter makes a repeat run update zero rows, and afterwards the order fails the first
        /// exists test in CreateSelecaoPedidoRemoverJson.
        /// </summary>
        public static BD.SqlExecData<Fb.FbParameter> ObterLimpezaJsonIFood(int codPedido)
        {
            var cmd = new StringBuilder();

            cmd.Append("update IFOODPEDIDO set ");
            cmd.Append("  JSON = null ");
            cmd.Append("where ");
            cmd.Append("   CODIGOPEDIDOCONSUMER = @CodPedido and ");
            cmd.Append("   JSON is not null ");

            var cmdParam = new Fb.FbParameter("@CodPedido", codPedido);

            return new BD.SqlExecData<Fb.FbParameter>(cmd.ToString())
            {
                Parameters = { cmdParam }
            };
        }

        /// <summary>
        /// Same rule as the iFood cleanup, applied to MELDANIAPEDIDO.
        /// </summary>
        public static BD.SqlExecData<Fb.FbParameter> ObterLimpezaJsonMeldaNia(int codPedido)
        {
            // Once it runs, the order fails the second exists test in
            // CreateSelecaoPedidoRemoverJson.
            var cmd = new StringBuilder();

            cmd.Append("update MELDANIAPEDIDO set ");
            cmd.Append("  JSON = null ");
            cmd.Append("where ");
            cmd.Append("   CODIGOPEDIDOCONSUMER = @CodPedido and ");
            cmd.Append("   JSON is not null ");

            var cmdParam = new Fb.FbParameter("@CodPedido", codPedido);

            return new BD.SqlExecData<Fb.FbParameter>(cmd.ToString())
            {
                Parameters = { cmdParam }
            };
        }
        #endregion
    }
}
