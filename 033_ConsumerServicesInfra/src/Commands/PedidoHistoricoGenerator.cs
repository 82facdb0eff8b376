/*
 * Builds the SQL command and row mapper for the order-history search. CreateCommand nests three
 * queries: the innermost reads PEDIDOS and its joins, derives type, status, customer, origin and
 * address columns, and applies the date predicates from CriarSubConsulta; the middle one groups
 * those rows and folds DisplayId and OriginalId into comma lists; the outer one joins non-deleted
 * payments, aggregates payment methods, cash codes and amount paid, then applies
 * CriarConsultaExterna's predicates, the caller's filters and ordering. Each fragment's parameters
 * are added to the command as its text is appended. Map turns one result row into a
 * PedidoHistoricoInfo using the outer query's aliases.
 */
using Consumer.Abstractions.Data.Filters;
using Consumer.Abstractions.Data.Sql;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using CALVONO.Common;
using CALVONO.Common.Data.Command;
using CALVONO.Common.Data.Command.Sql;
using CALVONO.Common.Data.Command.Sql.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Consumer.Services.Infra.Commands
{
    public class PedidoHistoricoGenerator : ISqlCmdGenerator<PesquisaPedidoHistoricoParam, PedidoHistoricoInfo>
    {
        /// <summary>
        /// Predicates for the innermost query, on alias p, so they filter raw PEDIDOS rows before
        /// grouping. Each range is inclusive at both ends. The DATADELETE check sits inside the
        /// Abertura branch, so it is added only when an opening range is given; with only
        /// Fechamento set, deleted orders are kept. An empty list means no extra inner filter.
        /// </summary>
        private static IList<ISqlCmdPredicate> CriarSubConsulta(PesquisaPedidoHistoricoParam param)
        {
            IList<ISqlCmdPredicate> predicates = new List<ISqlCmdPredicate>();

            if (param.Abertura != null)
            {
                ISqlCmdParam p = new SqlCmdParam("@DataAberturaInicio", param.Abertura.Inicio);
                predicates.Add(new ColumnSqlCmdPredicate("p", "DATAABERTURA", FilterOperators.MoreThanOrEqual, p));
                p = new SqlCmdParam("@DataAberturaTermino", param.Abertura.Termino);
                predicates.Add(new ColumnSqlCmdPredicate("p", "DATAABERTURA", FilterOperators.LessThanOrEqual, p));

                if (!param.IncluirExcluidos)
                {
                    predicates.Add(new ColumnSqlCmdPredicate("p", "DATADELETE", FilterOperators.IsNull));
                }
            }
            if (param.Fechamento != null)
            {
                ISqlCmdParam p = new SqlCmdParam("@DataFechamentoInicio", param.Fechamento.Inicio);
                predicates.Add(new ColumnSqlCmdPredicate("p", "DATAFECHAMENTO", FilterOperators.MoreThanOrEqual, p));
                p = new SqlCmdParam("@DataFechamentoTermino", param.Fechamento.Termino);
                predicates.Add(new ColumnSqlCmdPredicate("p", "DATAFECHAMENTO", FilterOperators.LessThanOrEqual, p));
            }
            return predicates;
        }

        /// <summary>
        /// Predicates for the outer query, on alias pedc, because Status, NomeCliente and
        /// NomeColaborador exist only as computed columns of the inner select. An empty list leaves
        /// the outer query without a where clause from here.
        /// </summary>
        private static IList<ISqlCmdPredicate> CriarConsultaExterna(PesquisaPedidoHistoricoParam param)
        {
            IList<ISqlCmdPredicate> predicates = new List<ISqlCmdPredicate>();

            if (param.Status != null)
            {
                // "FT" is not a STATUS value produced by the inner case; it expands to both FF and
                // FP, the two codes given to orders with a fiado contact or a closing date.
                if (param.Status != "FT")
                {
                    var p = new SqlCmdParam("@Status", param.Status);
                    predicates.Add(new ColumnSqlCmdPredicate("pedc", "Status", FilterOperators.EqualAutoExpress, p));
                }
                else
                {
                    predicates.Add(new TextSqlCmdPredicate("    pedc.Status in ('FF', 'FP') "));
                }
            }
            if (param.Cliente != null)
            {
                // Lower-casing both the column and the value and wrapping the value in % gives a
                // case-insensitive substring match: "Ana" becomes "%ana%" and matches "Mariana".
                // The value travels as a parameter, not as SQL text.
                var p = new SqlCmdParam("@NomeCliente", $"%{param.Cliente.ToLower()}%");
                predicates.Add(new TextSqlCmdPredicate("    lower(pedc.NomeCliente) like @NomeCliente", p));
            }
            if (param.Atendente != null)
            {
                var p = new SqlCmdParam("@NomeColaborador", $"%{param.Atendente.ToLower()}%");
                predicates.Add(new TextSqlCmdPredicate("    lower(pedc.NomeColaborador) like @NomeColaborador", p));
            }

            return predicates;
        }

        /// <summary>
        /// Text and parameters are appended in one pass, so the order of the steps below is the
        /// order of the SQL: inner where predicates must land before the inner subquery closes,
        /// outer predicates and filters before the outer group by, and ordering last.
        /// </summary>
        public ISqlCmd CreateCommand(PesquisaPedidoHistoricoParam param)
        {
            ISqlCmd sqlCmd = new SqlCmd();

            // Whatever pagination text the parameter object yields goes right after select, before
            // the first column; an empty string adds nothing.
            var textPagination = param.GetSqlTextPagination();

            var sb = new StringBuilder();
            sb.AppendLine($"select ");

            if (!string.IsNullOrEmpty(textPagination))
                sb.AppendLine($"  {textPagination} ");
            sb.AppendLine($"  pedc.Codigo, pedc.Numero, ");
            sb.AppendLine($"  pedc.NomeCriador, pedc.NomeColaborador, ");
            sb.AppendLine($"  pedc.ColaboradorOuAtendentes, pedc.Senha, ");
            sb.AppendLine($"  pedc.DataAbertura, pedc.DataFechamento, ");
            sb.AppendLine($"  pedc.ValorTotalItens, pedc.ValorServico, ");
            sb.AppendLine($"  pedc.ValorEntrega, pedc.ValorIva, ");
            sb.AppendLine($"  pedc.ValorDesconto, pedc.ValorTroco, ");
            sb.AppendLine($"  pedc.ValorTotal, pedc.Nota, ");
            sb.AppendLine($"  pedc.ComentarioAtendimentoQrCode, pedc.Tipo, ");
            sb.AppendLine($"  pedc.Excluido, pedc.Status, ");
            sb.AppendLine($"  pedc.NomeCliente, pedc.Telefone, ");
            sb.AppendLine($"  pedc.Origem, pedc.Observacao, ");
            sb.AppendLine($"  pedc.ObservacaoPedido, pedc.NomeCupom, ");
            sb.AppendLine($"  pedc.DescricaoTipoEntrega, pedc.EntregaPrevistaEm, ");
            sb.AppendLine($"  pedc.Endereco, pedc.Bairro, ");
            sb.AppendLine($"  pedc.Cidade, pedc.UF, ");
            sb.AppendLine($"  pedc.DisplayId, pedc.OriginalId, ");
            sb.AppendLine($"  pedc.NFDataHoraEmissao, pedc.NFSerie, pedc.NFNumero, pedc.NotaEmitida, ");
            // These aggregates run after payments are joined, one row per payment. list(distinct
            // …, ', ') joins unique values with a comma and space, so two cash payments give one
            // "Dinheiro". With no payments the sum is null, which Map reads as a null TotalPago.
            sb.AppendLine($"  cast(list(distinct fp.DESCRICAO, ', ') as varchar(5000)) as DescricoesFormaPagamento, ");
            sb.AppendLine($"  cast(list(distinct pg.CODIGOCAIXA, ', ') as varchar(5000)) as CodigosCaixa, ");
            sb.AppendLine($"  sum(pg.VALOR) as TotalPago ");
            sb.AppendLine($"from ( ");
            sb.AppendLine($"  select");
            sb.AppendLine($"  pedc.Codigo, pedc.Numero, ");
            sb.AppendLine($"  pedc.NomeCriador, pedc.NomeColaborador, ");
            sb.AppendLine($"  pedc.ColaboradorOuAtendentes, pedc.Senha, ");
            sb.AppendLine($"  pedc.DataAbertura, pedc.DataFechamento, ");
            sb.AppendLine($"  pedc.ValorTotalItens, pedc.ValorServico, ");
            sb.AppendLine($"  pedc.ValorEntrega, pedc.ValorIva, ");
            sb.AppendLine($"  pedc.ValorDesconto, pedc.ValorTroco, ");
            sb.AppendLine($"  pedc.ValorTotal, pedc.Nota, ");
            sb.AppendLine($"  pedc.ComentarioAtendimentoQrCode, pedc.Tipo, ");
            sb.AppendLine($"  pedc.Excluido, pedc.Status, ");
            sb.AppendLine($"  pedc.NomeCliente, pedc.Telefone, ");
            sb.AppendLine($"  pedc.Origem, pedc.Observacao, ");
            sb.AppendLine($"  pedc.ObservacaoPedido, pedc.NomeCupom, ");
            sb.AppendLine($"  pedc.DescricaoTipoEntrega, pedc.EntregaPrevistaEm, ");
            sb.AppendLine($"  pedc.Endereco, pedc.Bairro, ");
            sb.AppendLine($"  pedc.Cidade, pedc.UF, ");
            // The middle level groups on every column except these two, so an order linked to two
            // integration rows, say with DisplayIds 101 and 102, becomes one row with "101, 102"
            // instead of two.
            sb.AppendLine($"  cast(list(distinct pedc.DisplayId, ', ') as varchar(5000)) AS DisplayId, ");
            sb.AppendLine($"  cast(list(distinct pedc.OriginalId, ', ') as varchar(5000)) AS OriginalId, ");
            sb.AppendLine($"  pedc.NFDataHoraEmissao, pedc.NFSerie, pedc.NFNumero, pedc.NotaEmitida ");
            sb.AppendLine($"  from ");
            sb.AppendLine($"  ( ");
            sb.AppendLine($"  select ");
            sb.AppendLine($"    p.CODIGO, p.NUMERO, ");
            sb.AppendLine($"    coalesce(cria.NOME, '') as NOMECRIADOR, ");
            sb.AppendLine($"    coalesce(colab.NOME, '') as NOMECOLABORADOR, ");
            sb.AppendLine($"    case ");
            // Both branches return colab.NOME; only for delivery orders (Numero 0 with a DELIVERY
            // row) is a missing collaborator turned into '' rather than left null.
            sb.AppendLine($"      when (p.Numero = 0 and d.CodigoPedido is not null) then coalesce(colab.NOME, '') ");
            sb.AppendLine($"      else colab.NOME ");
            sb.AppendLine($"    end as COLABORADOROUATENDENTES, ");
            sb.AppendLine($"    p.SENHA, ");
            sb.AppendLine($"    p.DATAABERTURA, p.DATAFECHAMENTO, ");
            sb.AppendLine($"    coalesce(p.VALORTOTALITENS, 0) as VALORTOTALITENS,");
            sb.AppendLine($"    coalesce(p.TOTALSERVICO, 0) as VALORSERVICO, ");
            sb.AppendLine($"    coalesce(p.VALORENTREGA, 0) as VALORENTREGA, ");
            sb.AppendLine($"    coalesce(p.VALORIVA, 0) as VALORIVA, ");
            sb.AppendLine($"    coalesce(p.TOTALDESCONTO, 0) as VALORDESCONTO, ");
            sb.AppendLine($"    coalesce(p.VALORTROCO, 0) as VALORTROCO, ");
            // A stored VALORTOTAL wins; otherwise the total is rebuilt from the parts with nulls
            // as 0. Example: items 100, service 10, delivery 5, IVA 0, discount 15 gives 100 + 10
            // + 5 + 0 − 15 = 100.
            sb.AppendLine($"    coalesce(VALORTOTAL, cast( coalesce(p.VALORTOTALITENS, 0) + coalesce(p.TOTALSERVICO, 0) + coalesce(p.VALORENTREGA, 0) + coalesce(p.VALORIVA, 0)  - coalesce(p.TOTALDESCONTO, 0) as decimal(16, 4))) as VALORTOTAL, ");
            sb.AppendLine($"    coalesce(pc.NOTA, 0) as NOTA, ");
            sb.AppendLine($"    coalesce(pc.COMENTARIO, null) as COMENTARIOATENDIMENTOQRCODE, ");
            sb.AppendLine($"    case");
            // Type comes from Numero: −2 is Caixa, −1 is Balcao, 0 with a DELIVERY row is
            // Delivery, and anything else, including 0 without a delivery row, falls to
            // Mesa/Comanda.
            sb.AppendLine($"      when p.Numero = -2 then 'Caixa' ");
            sb.AppendLine($"      when p.Numero = -1 then 'Balcao' ");
            sb.AppendLine($"      when (p.Numero = 0 and d.CodigoPedido is not null) then 'Delivery' ");
            sb.AppendLine($"      else 'Mesa/Comanda'");
            sb.AppendLine($"    end as TIPO, ");
            sb.AppendLine($"    iif(p.DATADELETE is null, 0, 1) as EXCLUIDO, ");
            sb.AppendLine($"    case");
            // The first matching branch wins, so a deleted order is EX even when it is closed or
            // has a fiado contact, and a fiado order is FF even when closed. Open orders with
            // ContaSolicitada 'S' are SF, the rest EA.
            sb.AppendLine($"      when p.DATADELETE is not null then 'EX' ");
            sb.AppendLine($"      when p.CodigoContatoFiado is not null then 'FF' ");
            sb.AppendLine($"      when p.DataFechamento is not null then 'FP' ");
            sb.AppendLine($"      when p.DataFechamento is null AND p.ContaSolicitada = 'S' then 'SF' ");
            sb.AppendLine($"      else 'EA'");
            sb.AppendLine($"    end as STATUS, ");
            sb.AppendLine($"    case ");
            // Name precedence is fiado contact, then customer contact, then delivery record.
            // TELEFONE below tests the same Nome columns in the same order, so the phone always
            // comes from the same source as the name.
            sb.AppendLine($"      when f.Nome is not null then f.Nome ");
            sb.AppendLine($"      when cli.Nome is not null then cli.Nome ");
            sb.AppendLine($"      when d.Nome is not null then d.Nome ");
            sb.AppendLine($"      else '' ");
            sb.AppendLine($"    end as NOMECLIENTE, ");
            sb.AppendLine($"    case");
            sb.AppendLine($"      when f.Nome is not null then f.FonePrincipal ");
            sb.AppendLine($"      when cli.Nome is not null then cli.FonePrincipal ");
            sb.AppendLine($"      when d.Nome is not null then d.FonePrincipal ");
            sb.AppendLine($"      else '' ");
            sb.AppendLine($"    end as TELEFONE, ");
            // Without an integration provider the origin is the PedidoOrigem description or '';
            // with one it is the provider's name, or 'DH' when the provider has no name.
            sb.AppendLine($"    iif(oi.PROVIDERORIGIN is null, coalesce(o.DESCRICAO, ''), iif(not dhp.NAME is null, dhp.NAME, 'DH')) as ORIGEM,  ");
            sb.AppendLine($"    d.OBSERVACAO, p.Nome as OBSERVACAOPEDIDO, ");
            sb.AppendLine($"    cup.NOME as NOMECUPOM, ");
            sb.AppendLine($"    te.DESCRICAO as DESCRICAOTIPOENTREGA, ");
            sb.AppendLine($"    d.EntregaPrevistaEm, ");
            // Delivery orders take the address from DELIVERY, others from the customer contact. In
            // SQL, concatenating a null gives null, so a missing street or number leaves ENDERECO
            // null.
            sb.AppendLine($"    iif(d.CODIGOPEDIDO is not null, d.ENDERECO || ' ' || d.NUMERO, cli.ENDERECO || ' ' || cli.NUMERO) as ENDERECO, ");
            sb.AppendLine($"    iif(d.CODIGOPEDIDO is not null, d.BAIRRO, cli.BAIRRO) as BAIRRO, ");
            sb.AppendLine($"    iif(d.CODIGOPEDIDO is not null, d.CIDADE, cli.CIDADE) as CIDADE, ");
            sb.AppendLine($"    iif(d.CODIGOPEDIDO is not null, d.UF, cli.UF) as UF, ");
            sb.AppendLine($"    oi.DisplayId, ");
            // OriginalId from the integration record is used first, then the GUID from
            // MELDANIAPEDIDO when a row matches, otherwise ''.
            sb.AppendLine($"    iif(OriginalId is not null, OriginalId, iif(mdp.CODIGOPEDIDOMELDANIA is not null, mdp.GUIDPEDIDOMELDANIA, '')) as OriginalId, ");
            sb.AppendLine($"    nf.DATAHORAEMISSAO AS NFDATAHORAEMISSAO, nf.SERIE AS NFSERIE, nf.NUMERO AS NFNUMERO, p.NOTAEMITIDA ");
            sb.AppendLine($"  from PEDIDOS p ");
            sb.AppendLine($"  left join DELIVERY d on d.CodigoPedido = p.Codigo ");
            sb.AppendLine($"  left join PedidoCardapio pc on pc.CodigoPedido = p.Codigo ");
            sb.AppendLine($"  left join PedidoOrigem o on o.Codigo = p.CodigoPedidoOrigem ");
            sb.AppendLine($"  left join TIPOENTREGA te on te.CODIGO = d.CODIGOTIPOENTREGA ");
            sb.AppendLine($"  left join CONTATOS cli on cli.Codigo = p.CodigoContatoCliente ");
            sb.AppendLine($"  left join CONTATOS colab on colab.Codigo = p.CodigoColaborador ");
            sb.AppendLine($"  left join CONTATOS cria on cria.Codigo = p.CodigoUsuarioCriador ");
            sb.AppendLine($"  left join CONTATOS f on f.Codigo = p.CodigoContatoFiado ");
            sb.AppendLine($"  left join CUPOM cup on cup.CODIGO = p.CODIGOCUPOM ");
            sb.AppendLine($"  left join ORDERINTEGRATIONLOCALLINK oill on oill.LOCALORDERID = p.Codigo ");
            sb.AppendLine($"  left join ORDERINTEGRATION oi on oi.ID = oill.ORDERINTEGRATIONID ");
            sb.AppendLine($"  left join DELIVERYHUBPROVIDER dhp on dhp.ID = oi.PROVIDERORIGIN ");
            sb.AppendLine($"  left join MELDANIAPEDIDO mdp on mdp.CODIGOPEDIDOCONSUMER = p.CODIGO ");
            // Only NFCE rows with SITUACAONFCE = 1 are joined; otherwise the NF columns stay null.
            sb.AppendLine($"  left join NFCE nf ON nf.PEDIDO = p.CODIGO AND nf.SITUACAONFCE = 1 ");
            sb.AppendLine($"  where ");
            // This tag exclusion is always present, so the inner where clause already exists when
            // optional predicates are appended below.
            sb.AppendLine($"    p.TAG not in ('M-NV', 'M-C') ");

            //
            // Consulta interna 
            //
            var linha2predicates = CriarSubConsulta(param);
            // The predicates go here, before the inner subquery is closed. Passing true to
            // CreateSqlCondition joins them to the existing TAG condition instead of opening a new
            // where.
            if (linha2predicates.Count > 0)
            {
                var linha2w = linha2predicates.CreateSqlCondition(true);
                if (linha2w != null)
                {
                    sb.AppendLine(linha2w.SqlText);
                    sqlCmd.Parameters.AddRange(linha2w.Parameters);
                }
            }

            // This group-by list must match the inner select column for column, minus DisplayId
            // and OriginalId, which are aggregated; a column added to the inner select needs
            // adding here, in the middle and outer selects, and in the outer group by.
            sb.AppendLine($"  ) pedc ");
            sb.AppendLine($"  group by ");
            sb.AppendLine($"  pedc.Codigo, pedc.Numero,  ");
            sb.AppendLine($"  pedc.NomeCriador, pedc.NomeColaborador,  ");
            sb.AppendLine($"  pedc.ColaboradorOuAtendentes, pedc.Senha,  ");
            sb.AppendLine($"  pedc.DataAbertura, pedc.DataFechamento,  ");
            sb.AppendLine($"  pedc.ValorTotalItens, pedc.ValorServico,  ");
            sb.AppendLine($"  pedc.ValorEntrega, pedc.ValorIva,  ");
            sb.AppendLine($"  pedc.ValorDesconto, pedc.ValorTroco,  ");
            sb.AppendLine($"  pedc.ValorTotal, pedc.Nota,  ");
            sb.AppendLine($"  pedc.ComentarioAtendimentoQrCode, pedc.Tipo,  ");
            sb.AppendLine($"  pedc.Excluido, pedc.Status,  ");
            sb.AppendLine($"  pedc.NomeCliente, pedc.Telefone,  ");
            sb.AppendLine($"  pedc.Origem, pedc.Observacao,  ");
            sb.AppendLine($"  pedc.ObservacaoPedido, pedc.NomeCupom,  ");
            sb.AppendLine($"  pedc.DescricaoTipoEntrega, pedc.EntregaPrevistaEm, ");
            sb.AppendLine($"  pedc.Endereco, pedc.Bairro, ");
            sb.AppendLine($"  pedc.Cidade, pedc.UF, ");
            sb.AppendLine($"  pedc.NFDataHoraEmissao, pedc.NFSerie, pedc.NFNumero, pedc.NotaEmitida ");
            sb.AppendLine($") pedc ");
            // The deleted-payment test sits in the join condition, not in a where, so orders
            // without live payments still return one row with null payment aggregates.
            sb.AppendLine($"  left join Pagamentos pg on pg.CODIGOPEDIDO = pedc.CODIGO and pg.DATADELETE is null ");
            sb.AppendLine($"  left join FORMASPAGAMENTO fp on fp.CODIGO = pg.CODIGOFORMAPAGAMENTO ");

            //
            // Consulta externa 
            //
            var predicates = CriarConsultaExterna(param);

            // No where clause exists yet at the outer level, so the first outer condition must
            // open one; after the outer predicates it becomes true so the caller's filters extend
            // the same clause.
            var whereAnd = false;
            if (predicates.Count > 0)
            {
                var w = predicates.CreateSqlCondition(whereAnd);
                if (w != null)
                {
                    sb.AppendLine(w.SqlText);
                    sqlCmd.Parameters.AddRange(w.Parameters);
                }

                whereAnd = true;
            }

            //
            // Filtros 
            //
            var alias = new List<NameAlias>() { new NameAlias("PEDIDOS", "pedc") };
            if (param.Filters?.Count > 0)
            {
                var sqlCmdFilters = param.Filters.CreateSqlCondition(alias, whereAnd);
                if (sqlCmdFilters != null)
                {
                    sb.AppendLine(sqlCmdFilters.SqlText);
                    sqlCmd.Parameters.AddRange(sqlCmdFilters.Parameters);
                }
            }

            // The outer select mixes pedc columns with aggregates, so every pedc column must be
            // grouped here, now including the already-aggregated DisplayId and OriginalId.
            sb.AppendLine($"group by ");
            sb.AppendLine($"  pedc.Codigo, pedc.Numero, ");
            sb.AppendLine($"  pedc.NomeCriador, pedc.NomeColaborador, ");
            sb.AppendLine($"  pedc.ColaboradorOuAtendentes, pedc.Senha, ");
            sb.AppendLine($"  pedc.DataAbertura, pedc.DataFechamento, ");
            sb.AppendLine($"  pedc.ValorTotalItens, pedc.ValorServico, ");
            sb.AppendLine($"  pedc.ValorEntrega, pedc.ValorIva, ");
            sb.AppendLine($"  pedc.ValorDesconto, pedc.ValorTroco, ");
            sb.AppendLine($"  pedc.ValorTotal, pedc.Nota, ");
            sb.AppendLine($"  pedc.ComentarioAtendimentoQrCode, pedc.Tipo, ");
            sb.AppendLine($"  pedc.Excluido, pedc.Status, ");
            sb.AppendLine($"  pedc.NomeCliente, pedc.Telefone, ");
            sb.AppendLine($"  pedc.Origem, pedc.Observacao, ");
            sb.AppendLine($"  pedc.ObservacaoPedido, pedc.NomeCupom, ");
            sb.AppendLine($"  pedc.DescricaoTipoEntrega, pedc.EntregaPrevistaEm, ");
            sb.AppendLine($"  pedc.Endereco, pedc.Bairro, ");
            sb.AppendLine($"  pedc.Cidade, pedc.UF, pedc.DisplayId, pedc.OriginalId, ");
            sb.AppendLine($"  pedc.NFDataHoraEmissao, pedc.NFSerie, pedc.NFNumero, pedc.NotaEmitida ");

            //
            // Ordenação
            //
            if (param.Orders?.Count > 0)
            {
                // Ordering is appended after the group by and uses the same alias mapping as the
                // filters.
                var sqlOrder = SelectHelper.CreateSqlOrder(alias, param.Orders, true);
                sb.AppendLine(sqlOrder);
            }

            // The command's parameters were collected fragment by fragment above, matching the
            // placeholders now present in this text.
            sqlCmd.SqlText = sb.ToString();

            return sqlCmd;
        }

        /// <summary>
        /// Reads one row of the outer query by column alias, so any alias renamed in CreateCommand
        /// must be renamed here. Codigo, Nota, DataAbertura and Excluido use non-nullable
        /// conversions: Nota is coalesced to 0 and Excluido is computed as 0 or 1 by the query.
        /// </summary>
        public PedidoHistoricoInfo Map(IDataReader reader)
        {
            var tmp = new PedidoHistoricoInfo();
            tmp.Codigo = reader["Codigo"].ToInt32();
            tmp.Numero = reader["Numero"].ToInt32OrNull();
            tmp.NomeUsuarioCriador = reader["NomeCriador"].ToString();
            tmp.NomeColaborador = reader["NomeColaborador"].ToString();
            tmp.Senha = reader["Senha"].ToInt32OrNull();
            tmp.AbertoEm = reader["DataAbertura"].ToDateTime();
            tmp.FechadoEm = reader["DataFechamento"].ToDateTimeOrNull();
            tmp.ValorTotalItens = reader["ValorTotalItens"].ToDecimalOrNull();
            tmp.ValorServico = reader["ValorServico"].ToDecimalOrNull();
            tmp.ValorEntrega = reader["ValorEntrega"].ToDecimalOrNull();
            tmp.ValorIva = reader["ValorIva"].ToDecimalOrNull();
            tmp.ValorDesconto = reader["ValorDesconto"].ToDecimalOrNull();
            tmp.ValorTroco = reader["ValorTroco"].ToDecimalOrNull();
            tmp.ValorTotal = reader["ValorTotal"].ToDecimalOrNull();
            tmp.Nota = reader["Nota"].ToInt32();
            tmp.ComentarioAtendimentoQrCode = reader["ComentarioAtendimentoQrCode"].ToString();
            tmp.Tipo = reader["Tipo"].ToString();
            tmp.Excluido = reader["Excluido"].ToBoolean();
            tmp.Status = reader["Status"].ToString();
            tmp.NomeCliente = reader["NomeCliente"].ToString();
            tmp.Telefone = reader["Telefone"].ToString();
            tmp.Origem = reader["Origem"].ToString();
            // The Observacao column is the DELIVERY observation, while ObservacaoPedido is the
            // order's Nome field, so the property names are crossed relative to the column names.
            tmp.ObservacaoDelivery = reader["Observacao"].ToString();
            tmp.Observacao = reader["ObservacaoPedido"].ToString();
            tmp.NomeCupom = reader["NomeCupom"].ToString();
            tmp.DescricaoTipoEntrega = reader["DescricaoTipoEntrega"].ToString();
            tmp.EntregaPrevistaEm = reader["EntregaPrevistaEm"].ToDateTimeOrNull();
            tmp.Endereco = reader["Endereco"].ToString();
            tmp.Bairro = reader["Bairro"].ToString();
            tmp.Cidade = reader["Cidade"].ToString();
            tmp.UF = reader["UF"].ToString();
            // DisplayId and OriginalId arrive as comma-separated lists when an order has several
            // integration links.
            tmp.DisplayId = reader["DisplayId"].ToString();
            tmp.OriginalId = reader["OriginalId"].ToString();
            tmp.DescricoesFormaPagamento = reader["DescricoesFormaPagamento"].ToString();
            tmp.CodigosCaixa = reader["CodigosCaixa"].ToString();
            tmp.TotalPago = reader["TotalPago"].ToDecimalOrNull();
            tmp.NFNumero = reader["NFNumero"].ToString();
            tmp.NFSerie = reader["NFSerie"].ToString();
            tmp.NotaEmitida = reader["NotaEmitida"].ToString();
            tmp.NFDataHoraEmissao = reader["NFDataHoraEmissao"].ToDateTimeOrNull();

            return tmp;
        }
    }
}
