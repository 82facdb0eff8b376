/*
 * Builds and runs the read-only Firebird queries behind a fiscal report. These cover daily
 * payments, goods with their ICMS configuration, stock snapshots, closed and open orders with
 * their items, issued NFC-e notes with their items, per-document totals and externally received
 * orders. All public methods except the taxation lookup follow one path: a private builder
 * assembles the SQL with a StringBuilder and packs it with its FbParameter list into a
 * SqlExecData. The method then runs it through Database.SqlQuery on the shared context, where
 * column aliases map onto DTO properties, and calls ToList inside a try, so execution errors come
 * back inside the response instead of being thrown. Codes returned by one query fit the parameters
 * of another: CodNFInfo for note items, order codes for order items and CodigoConfigIcms for the
 * taxation lookup, which also needs Inicializar to have run.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Services.Config;
using FirebirdSql.Data.FirebirdClient;
using CALVONO.Common;
using CALVONO.Common.Data;
using CALVONO.Common.Data.Command;
using CALVONO.Common.EF.Patterns;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;

namespace Consumer.Services.Fiscal.UFs.SC
{
    /// <summary>
    /// Both constructors hand their arguments straight to ServiceContext, which exposes the Logger
    /// and Db used throughout. One takes a connection string and the other an existing
    /// ConsumerContext.
    /// </summary>
    public class RelatorioFiscalSCService : ServiceContext
    {
        private ConfigService srvConfig;
        /// <summary>
        /// Set by Inicializar over the same Logger and Db and read by RetornarTributacaoMercadoria,
        /// so calling that method before Inicializar ends in an error response instead of a result.
        /// </summary>
        private ConfigIcmsService srvConfigIcms;

        public RelatorioFiscalSCService(ILogger logger, string connectionString)
            : base(logger, connectionString)
        {
        }

        public RelatorioFiscalSCService(ILogger logger, ConsumerContext context)
            : base(logger, context)
        {
        }

        /// <summary>
        /// Builds the two helper services on this instance's Logger and Db, so their lookups run on
        /// the same context as this class's own SQL.
        /// </summary>
        public override void Inicializar()
        {
            this.srvConfig = new ConfigService(this.Logger, this.Db);
            this.srvConfigIcms = new ConfigIcmsService(this.Logger, this.Db);
        }

        /// <summary>
        /// Returns the earliest NFCE emission timestamp at or after dia, with no upper bound. If
        /// dia falls on a day with no notes, the first note of a later day is returned. Example:
        /// dia = the 10th at 00:00 with notes only on the 12th at 09:15 and 14:00 gives the 12th at
        /// 09:15.
        /// </summary>
        public SingleResponse<DateTime?> ObterPrimeiraEmissao(DateTime dia)
        {
            SingleResponse<DateTime?> response;
            DateTime? primeiraEmissao = null;

            // The query is built before the try, so only errors raised while executing or reading
            // it are turned into an error response; the same holds for every method below.
            SqlExecData<FbParameter> sql = this.ObterConsultaPrimeiraEmissaoSql(dia);

            try
            {
                // min() without group by yields exactly one row, holding null when nothing
                // matches. An empty window therefore surfaces as a null value, not an empty list,
                // and the Count check only guards the FirstOrDefault.
                List<DateTime?> resultSet = this.Db.Database.SqlQuery<DateTime?>(sql.Command, sql.Parameters.ToArray()).ToList();
                if (resultSet.Count > 0)
                {
                    primeiraEmissao = resultSet.FirstOrDefault();
                }
                response = new SingleResponse<DateTime?>(primeiraEmissao);
            }
            catch (Exception e)
            {
                response = new SingleResponse<DateTime?>(e);
            }

            return response;
        }

        /// <summary>
        /// Returns one row per emission day, payment-form description and document tag, with the
        /// summed payment value for the interval.
        /// </summary>
        public ListResponse<PagamentoDto> ObterRelacaoPagamentos(Intervalo<DateTime> intervalo)
        {
            ListResponse<PagamentoDto> response;

            SqlExecData<FbParameter> sql = this.ObterConsultaPagamentosSql(intervalo);

            try
            {
                response = new ListResponse<PagamentoDto>(
                    this.Db.Database.SqlQuery<PagamentoDto>(sql.Command, sql.Parameters.ToArray()).ToList());
            }
            catch (Exception e)
            {
                response = new ListResponse<PagamentoDto>(e);
            }

            return response;
        }

        /// <summary>
        /// Resolves the tax situation and ICMS rate from a CONFIGICMS row and returns them as Item1
        /// and Item2. The product row is loaded only to name it in the error message. A missing
        /// configuration code, a failed lookup or a null SITUACAOTRIBUTARIA each become an error
        /// response through the catch below, while a null ALIQUOTAICMS passes through as Item2 =
        /// null.
        /// </summary>
        public SingleResponse<Tuple<string, decimal?>> RetornarTributacaoMercadoria(int codProduto, short? codConfigicms)
        {
            SingleResponse<Tuple<string, decimal?>> response;

            try
            {
                EFRepository<PRODUTOS> repProdutos = new EFRepository<PRODUTOS>(this.Db);
                PRODUTOS produto = repProdutos.Find(codProduto);

                if (!codConfigicms.HasValue)
                {
                    throw new Exception(string.Format("Configuração do ICMS não definida para o produto {0} - {1}.",
                        codProduto, produto.NOME));
                }

                SingleResponse<CONFIGICMS> returnConfigIcms = this.srvConfigIcms.SelecionarConfiguracao(codConfigicms.Value);
                if (!returnConfigIcms.Success)
                {
                    // Rethrown as ResponseException so the lookup's failure travels through the
                    // same catch and ends up in this method's response.
                    throw new ResponseException(returnConfigIcms);
                }
                if (returnConfigIcms.Model.SITUACAOTRIBUTARIA == null)
                {
                    throw new Exception(string.Format("Situação tributária não definida para o produto {0}.",
                        codProduto));
                }

                string situacaoTributaria = returnConfigIcms.Model.SITUACAOTRIBUTARIA;
                decimal? aliquotaIcms = returnConfigIcms.Model.ALIQUOTAICMS;

                Tuple<string, decimal?> tupleTributacao = new Tuple<string, decimal?>(situacaoTributaria, aliquotaIcms);
                response = new SingleResponse<Tuple<string, decimal?>>(tupleTributacao);
            }
            catch (Exception e)
            {
                response = new SingleResponse<Tuple<string, decimal?>>(e);
            }

            return response;
        }

        /// <summary>
        /// Lists goods from PRODUTODETALHE. An empty code list adds no code filter and returns
        /// every qualifying detail row, not an empty list.
        /// </summary>
        public ListResponse<MercadoriaDto> ObterRelacaoMercadorias(List<int> codigosProdutoDetalhe)
        {
            ListResponse<MercadoriaDto> response;

            SqlExecData<FbParameter> sql = this.ObterConsultaRelacaoMercadoriasSql(codigosProdutoDetalhe);

            try
            {
                response = new ListResponse<MercadoriaDto>(
                    this.Db.Database.SqlQuery<MercadoriaDto>(sql.Command, sql.Parameters.ToArray()).ToList());
            }
            catch (Exception e)
            {
                response = new ListResponse<MercadoriaDto>(e);
            }

            return response;
        }

        /// <summary>
        /// Model is left null when the detail has no movement at or before dataLimite, so callers
        /// must check Model as well as the response's error state.
        /// </summary>
        public SingleResponse<EstoqueDto> ObterEstoqueMercadorias(int codigoProdutoDetalhe, DateTime dataLimite)
        {
            SingleResponse<EstoqueDto> response;

            SqlExecData<FbParameter> sql = this.ObterConsultaEstoqueMercadoriasSql(codigoProdutoDetalhe, dataLimite);

            try
            {
                List<EstoqueDto> dto = this.Db.Database.SqlQuery<EstoqueDto>(sql.Command, sql.Parameters.ToArray()).ToList();
                response = new SingleResponse<EstoqueDto>()
                {
                    Model = dto.FirstOrDefault()
                };
            }
            catch (Exception e)
            {
                response = new SingleResponse<EstoqueDto>(e);
            }

            return response;
        }

        /// <summary>
        /// Lists orders closed within the interval, each with a total computed in SQL from its
        /// value parts.
        /// </summary>
        public ListResponse<PedidoDto> ObterRelacaoPedidos(Intervalo<DateTime> intervalo)
        {
            ListResponse<PedidoDto> response;

            SqlExecData<FbParameter> sql = this.ObterConsultaRelacaoPedidosSql(intervalo);

            try
            {
                response = new ListResponse<PedidoDto>(
                    this.Db.Database.SqlQuery<PedidoDto>(sql.Command, sql.Parameters.ToArray()).ToList());
            }
            catch (Exception e)
            {
                response = new ListResponse<PedidoDto>(e);
            }

            return response;
        }

        /// <summary>
        /// Lists every item of one closed order with fiscal values and the ICMS configuration code
        /// each item needs for the taxation lookup.
        /// </summary>
        public ListResponse<PedidoItemDto> ObterRelacaoItensPedido(int codigoPedido)
        {
            ListResponse<PedidoItemDto> response;

            SqlExecData<FbParameter> sql = this.ObterConsultaRelacaoItensPedidoSql(codigoPedido);

            try
            {
                response = new ListResponse<PedidoItemDto>(
                    this.Db.Database.SqlQuery<PedidoItemDto>(sql.Command, sql.Parameters.ToArray()).ToList());
            }
            catch (Exception e)
            {
                response = new ListResponse<PedidoItemDto>(e);
            }

            return response;
        }

        /// <summary>
        /// Lists orders still open whose opening time falls within the interval.
        /// </summary>
        public ListResponse<PedidoAbertoDto> ObterRelacaoPedidosAbertos(Intervalo<DateTime> intervalo)
        {
            ListResponse<PedidoAbertoDto> response;

            SqlExecData<FbParameter> sql = this.ObterConsultaRelacaoPedidosAbertosSql(intervalo);

            try
            {
                response = new ListResponse<PedidoAbertoDto>(
                    this.Db.Database.SqlQuery<PedidoAbertoDto>(sql.Command, sql.Parameters.ToArray()).ToList());
            }
            catch (Exception e)
            {
                response = new ListResponse<PedidoAbertoDto>(e);
            }

            return response;
        }

        /// <summary>
        /// Lists the items of one open order with only their stored prices.
        /// </summary>
        public ListResponse<PedidoAbertoItemDto> ObterRelacaoItensPedidosAbertos(int codigoPedido)
        {
            ListResponse<PedidoAbertoItemDto> response;

            SqlExecData<FbParameter> sql = this.ObterConsultaRelacaoItensPedidosAbertosSql(codigoPedido);

            try
            {
                response = new ListResponse<PedidoAbertoItemDto>(
                    this.Db.Database.SqlQuery<PedidoAbertoItemDto>(sql.Command, sql.Parameters.ToArray()).ToList());
            }
            catch (Exception e)
            {
                response = new ListResponse<PedidoAbertoItemDto>(e);
            }

            return response;
        }

        /// <summary>
        /// Lists NFCE notes emitted within the interval together with the NFINFO code their items
        /// are keyed by.
        /// </summary>
        public ListResponse<NFCeEmitidaDto> ObterRelacaoNotasEmitidas(Intervalo<DateTime> intervalo)
        {
            ListResponse<NFCeEmitidaDto> response;

            SqlExecData<FbParameter> sql = this.ObterRelacaoNotasEmitidasSql(intervalo);

            try
            {
                response = new ListResponse<NFCeEmitidaDto>(
                    this.Db.Database.SqlQuery<NFCeEmitidaDto>(sql.Command, sql.Parameters.ToArray()).ToList());
            }
            catch (Exception e)
            {
                response = new ListResponse<NFCeEmitidaDto>(e);
            }

            return response;
        }

        /// <summary>
        /// Lists the items of one note, identified by the NFINFO code returned in the notes list.
        /// </summary>
        public ListResponse<NFCeEmitidaItemDto> ObterRelacaoItensNFCeEmitidas(long codNFInfo)
        {
            ListResponse<NFCeEmitidaItemDto> response;

            SqlExecData<FbParameter> sql = this.ObterConsultaRelacaoItensNFCeEmitidasSql(codNFInfo);

            try
            {
                response = new ListResponse<NFCeEmitidaItemDto>(
                    this.Db.Database.SqlQuery<NFCeEmitidaItemDto>(sql.Command, sql.Parameters.ToArray()).ToList());
            }
            catch (Exception e)
            {
                response = new ListResponse<NFCeEmitidaItemDto>(e);
            }

            return response;
        }

        /// <summary>
        /// Totals note count and value per recipient document. A null or empty nroDocumento applies
        /// no document filter, and notes with no recipient document fall under an empty key.
        /// </summary>
        public ListResponse<TotalizacaoNFCeCpf> ObterTotalizacaoCpfPeriodo(Intervalo<DateTime> intervalo, string nroDocumento)
        {
            ListResponse<TotalizacaoNFCeCpf> response;

            SqlExecData<FbParameter> sql = this.ObterConsultaTotalizacaoNotasCpfSql(intervalo, nroDocumento);

            try
            {
                response = new ListResponse<TotalizacaoNFCeCpf>(
                    this.Db.Database.SqlQuery<TotalizacaoNFCeCpf>(sql.Command, sql.Parameters.ToArray()).ToList());
            }
            catch (Exception e)
            {
                response = new ListResponse<TotalizacaoNFCeCpf>(e);
            }

            return response;
        }

        /// <summary>
        /// Lists externally received requests that are linked to a local order and were inserted
        /// within the interval.
        /// </summary>
        public ListResponse<RequisicaoExterna> ObterRequisicoesExternas(Intervalo<DateTime> intervalo)
        {
            ListResponse<RequisicaoExterna> response;

            SqlExecData<FbParameter> sql = this.ObterConsultaRequisicoesExternasSql(intervalo);

            try
            {
                response = new ListResponse<RequisicaoExterna>(
                    this.Db.Database.SqlQuery<RequisicaoExterna>(sql.Command, sql.Parameters.ToArray()).ToList());
            }
            catch (Exception e)
            {
                response = new ListResponse<RequisicaoExterna>(e);
            }

            return response;
        }

        private SqlExecData<FbParameter> ObterConsultaPrimeiraEmissaoSql(DateTime data)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select ");
            sql.Append("  min(DATAHORAEMISSAO) as PrimeiraEmissao ");
            sql.Append("from NFCE ");
            sql.Append("where ");
            sql.Append("  DATAHORAEMISSAO >= @DataAtual ");

            FbParameter paramDataAtual = new FbParameter("@DataAtual", data);

            return new SqlExecData<FbParameter>(sql.ToString())
            {
                Parameters = { paramDataAtual }
            };
        }

        /// <summary>
        /// Payments of NFCE notes tagged 1 and NFE notes tagged 2 are stacked with union all, which
        /// keeps equal rows so each one is summed. They are then grouped by emission date (the cast
        /// drops the time), form description and tag. Example: two NFC-e payments of 10.00 and
        /// 15.00 with the same form on one day become one row with Valor 25.00 and
        /// CodigoTipoDocumento 1.
        /// </summary>
        private SqlExecData<FbParameter> ObterConsultaPagamentosSql(Intervalo<DateTime> intervalo)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select ");
            sql.Append("  temp.Data, ");
            sql.Append("  forma.DESCRICAO as FormaPagamento, ");
            sql.Append("  temp.CodigoTipoDocumento, ");
            sql.Append("  sum(Valor) as Valor ");
            sql.Append("from ");
            sql.Append("( ");
            sql.Append("  select ");
            sql.Append("    cast(nfce.DATAHORAEMISSAO as date) as Data, 1 as CodigoTipoDocumento, ");
            sql.Append("    pg.YA02_TPAG as MeioPagamento, pg.YA03_VPAG as Valor ");
            sql.Append("  from NFCE nfce ");
            sql.Append("  inner join NFINFO info on info.CODIGO = nfce.CODNFINFO ");
            sql.Append("  inner join NFPAGAMENTO pg on pg.CODNFINFO = info.CODIGO ");
            sql.Append("  where ");
            sql.Append("    nfce.DATAHORAEMISSAO >= @DataInicial and ");
            // Both bounds are inclusive and compare full timestamps, so a Termino at midnight
            // leaves out notes emitted later that same day.
            sql.Append("    nfce.DATAHORAEMISSAO <= @DataFinal ");
            sql.Append("  union all ");
            sql.Append("  select ");
            sql.Append("    cast(nfe.DATAHORAEMISSAO as date) as Data, 2 as CodigoTipoDocumento, ");
            sql.Append("    pg.YA02_TPAG as MeioPagamento, pg.YA03_VPAG as Valor ");
            sql.Append("  from NFE nfe ");
            sql.Append("  inner join NFINFO info on info.CODIGO = nfe.CODNFINFO ");
            sql.Append("  inner join NFPAGAMENTO pg on pg.CODNFINFO = info.CODIGO ");
            sql.Append("  where ");
            sql.Append("    nfe.DATAHORAEMISSAO >= @DataInicial and ");
            sql.Append("    nfe.DATAHORAEMISSAO <= @DataFinal ");
            sql.Append(") temp ");
            // The left join keeps payments whose code has no FORMASPAGAMENTO row. They carry a
            // null description and are all grouped together under it.
            sql.Append("left join FORMASPAGAMENTO forma on forma.Codigo = temp.MeioPagamento ");
            sql.Append("group by ");
            sql.Append("  temp.Data, forma.DESCRICAO, ");
            sql.Append("  temp.CodigoTipoDocumento ");
            sql.Append("order by ");
            sql.Append("  temp.Data, forma.DESCRICAO, ");
            sql.Append("  temp.CodigoTipoDocumento ");

            FbParameter paramDataInicial = new FbParameter("@DataInicial", intervalo.Inicio);
            FbParameter paramDataFinal = new FbParameter("@DataFinal", intervalo.Termino);

            return new SqlExecData<FbParameter>(sql.ToString())
            {
                Parameters = { paramDataInicial, paramDataFinal }
            };
        }

        /// <summary>
        /// The code filter is optional: with an empty list no IN clause is added.
        /// GenerateInFilterParameter supplies the SQL fragment and its named values, which are
        /// copied into FbParameters so the codes reach the database as parameters.
        /// </summary>
        private SqlExecData<FbParameter> ObterConsultaRelacaoMercadoriasSql(List<int> codigosProdutoDetalhe)
        {
            SqlExecData<FbParameter> exec = new SqlExecData<FbParameter>();

            FilterParameterResult<int> filterParameter = null;
            if (codigosProdutoDetalhe.Count > 0)
            {
                filterParameter = ListQueryFilterParameter.GenerateInFilterParameter<int>(
                    "pdet", "CODIGO", codigosProdutoDetalhe);
            }

            StringBuilder sql = new StringBuilder();
            sql.Append("select ");
            sql.Append("  prod.CODIGO as CodigoProduto, ");
            sql.Append("  pdet.CODIGO as CodigoPDVProduto, ");
            // Joins the personalised description, product name and size description with spaces.
            // The coalesces turn missing parts into '' and trim drops the spare spaces. Example:
            // no personalised row, NOME 'Pizza' and size 'Grande' give ' Pizza Grande', trimmed to
            // 'Pizza Grande'. A null NOME makes the whole name null.
            sql.Append("  trim(coalesce(ppers.DESCRICAO, '') || ' ' || prod.NOME || ' ' || coalesce(ptam.DESCRICAO, '')) as NomeProduto, ");
            sql.Append("  pdet.PRECOVENDA as ValorUnitario, ");
            sql.Append("  pdet.CODIGOBARRA as CodigoBarra, ");
            sql.Append("  prod.CEST as Cest, ");
            sql.Append("  prod.NCM as Ncm, ");
            sql.Append("  uc.SIGLA as Unidade, ");
            sql.Append("  indp.SIGLA as IndicadorProducao, ");
            // When USACONFIGICMS is 1, the configuration referenced by the product's CONFIGICMS
            // column is taken; otherwise it is the one whose CODIGOPRODUTO points back at the
            // product. Either side may be null through its left join, giving a null
            // CodigoConfigIcms.
            sql.Append("  iif(prod.USACONFIGICMS = 1, cicms.CODIGO, cicmsprod.CODIGO) as CodigoConfigIcms ");
            sql.Append("from PRODUTODETALHE pdet ");
            sql.Append("inner join PRODUTOS prod on prod.CODIGO = pdet.CODIGOPRODUTO ");
            sql.Append("inner join PRODUTOTIPO ptip on ptip.CODIGO = prod.CODIGOPRODUTOTIPO ");
            sql.Append("inner join ETIQUETAS et on et.CODIGO = prod.CODIGOETIQUETA ");
            sql.Append("inner join UNIDADECOMERCIALIZACAO uc on uc.CODIGO = prod.CODIGOUNIDADECOMERCIAL ");
            sql.Append("left join PRODUTOTAMANHO ptam on ptam.CODIGO = pdet.CODIGOPRODUTOTAMANHO ");
            sql.Append("left join PRODUTOPERSONALIZADO ppers on ppers.CODIGO = ptam.CODIGOPRODUTOPERSONALIZADO ");
            sql.Append("left join INDICADORPRODUCAO indp on indp.CODIGO = prod.CODINDICADORPRODUCAO ");
            sql.Append("left join CONFIGICMS cicms on cicms.CODIGO = prod.CONFIGICMS ");
            // If several CONFIGICMS rows point back at one product, this join repeats the detail
            // row once per match.
            sql.Append("left join CONFIGICMS cicmsprod on cicmsprod.CODIGOPRODUTO = prod.CODIGO ");
            sql.Append("where ");
            // Only product types 1 and 5 are listed; both closed and open order-item queries use
            // the same pair.
            sql.Append("  prod.CODIGOPRODUTOTIPO in (1, 5) and ");
            sql.Append("  pdet.DATADELETE is null and ");
            // ptam is left joined, so a detail with no size row still passes this test because the
            // missing row reads as null.
            sql.Append("  ptam.DATADELETE is null ");
            if (filterParameter != null)
            {
                // The fragment is attached with and to the preceding conditions; the line break
                // AppendLine adds is plain whitespace to the SQL.
                sql.AppendLine("  and " + filterParameter.Sql);
                foreach (var item in filterParameter.Parameters)
                {
                    exec.Parameters.Add(new FbParameter(item.Key, item.Value));
                }
            }
            sql.Append("order by ");
            sql.Append("  pdet.CODIGO ");

            exec.Command = sql.ToString();

            return exec;
        }

        /// <summary>
        /// first 1 with order by CODIGO desc picks the movement with the highest code among those
        /// inserted up to dataLimite, and its QTDFINAL is read as the stock at that point. The
        /// ordering uses CODIGO, not DATAINSERT. Example: movements coded 40 (day 1), 52 (day 3)
        /// and 61 (day 6) with dataLimite on day 5 give code 52.
        /// </summary>
        private SqlExecData<FbParameter> ObterConsultaEstoqueMercadoriasSql(int codigosProdutoDetalhe, DateTime dataLimite)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select first 1 ");
            sql.Append("  CODIGO as Codigo, ");
            sql.Append("  QTDFINAL as QtdFinal, ");
            sql.Append("  DATAINSERT as InseridaEm ");
            sql.Append("from ESTOQUEMOVIMENTACAO ");
            sql.Append("where ");
            sql.Append("  CODIGOPRODUTODETALHE = @CodProdutoDetalhe and ");
            sql.Append("  DATAINSERT <= @DataLimite ");
            sql.Append("order by ");
            sql.Append("  CODIGO desc ");

            FbParameter paramCodProdutoDetalhe = new FbParameter("@CodProdutoDetalhe", codigosProdutoDetalhe);
            FbParameter paramDataLimite = new FbParameter("@DataLimite", dataLimite);

            return new SqlExecData<FbParameter>(sql.ToString())
            {
                Parameters = { paramCodProdutoDetalhe, paramDataLimite }
            };
        }

        private SqlExecData<FbParameter> ObterConsultaRelacaoPedidosSql(Intervalo<DateTime> intervalo)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select ");
            sql.Append("  ped.CODIGO as Codigo, ");
            // DataFechamento drops the time of day, while the filter below compares the full
            // closing timestamp.
            sql.Append("  cast(ped.DATAFECHAMENTO as date) as DataFechamento, ");
            // Each null part counts as 0, troco is added and discount is the only part subtracted.
            // Example: items 100.00, service 10.00, delivery 5.00, no surcharge, change 0 and
            // discount 15.00 give 100.00.
            sql.Append("  coalesce(ped.VALORTOTALITENS, 0) + ");
            sql.Append("  coalesce(ped.TOTALSERVICO, 0) + ");
            sql.Append("  coalesce(ped.VALORENTREGA, 0) + ");
            sql.Append("  coalesce(ped.TOTALACRESCIMO, 0) + ");
            sql.Append("  coalesce(ped.VALORTROCO, 0) - ");
            sql.Append("  coalesce(ped.TOTALDESCONTO, 0) as ValorTotal, ");
            sql.Append("  ped.NUMERODOCUMENTODESTINATARIO as NroDocumento, ");
            sql.Append("  con.CNPJOUCPF as CnpjCpfCliente, ");
            sql.Append("  con.NOME as NomeCliente ");
            sql.Append("from PEDIDOS ped ");
            sql.Append("left join CONTATOS con on con.CODIGO = ped.CODIGOCONTATOCLIENTE ");
            sql.Append("where ");
            // Orders with a null DATAFECHAMENTO fail the >= comparison, so only closed,
            // non-deleted orders are listed.
            sql.Append("  ped.DATADELETE is null and ");
            sql.Append("  ped.DATAFECHAMENTO >= @DataInicial and ");
            sql.Append("  ped.DATAFECHAMENTO <= @DataFinal ");
            sql.Append("order by ");
            sql.Append("  ped.CODIGO ");

            FbParameter paramDataInicial = new FbParameter("@DataInicial", intervalo.Inicio);
            FbParameter paramDataFinal = new FbParameter("@DataFinal", intervalo.Termino);

            return new SqlExecData<FbParameter>(sql.ToString())
            {
                Parameters = { paramDataInicial, paramDataFinal }
            };
        }

        /// <summary>
        /// No DATADELETE filter is applied to the items, so deleted items are listed too, with
        /// DataExclusao filled.
        /// </summary>
        private SqlExecData<FbParameter> ObterConsultaRelacaoItensPedidoSql(int codigoPedido)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select ");
            sql.Append("  ip.CODIGO as Codigo, ");
            sql.Append("  ip.DATAHORACADASTRO as DataInclusao, ");
            sql.Append("  ip.DATADELETE as DataExclusao, ");
            sql.Append("  prod.CODIGO as CodigoProduto, ");
            sql.Append("  ip.CODIGOPRODUTODETALHE as CodigoPDVProduto, ");
            sql.Append("  ip.NOMEPRODUTO as NomeProduto, ");
            sql.Append("  ip.QUANTIDADE as Quantidade, ");
            // Fiscal values come from ITEMPEDIDOFISCAL, which shares the item's CODIGO. Without
            // that row, both ValorUnitarioFiscal and ValorLiquidoFiscal fall back to the unit
            // price, not quantity times price, and the rateio columns are null. Example: quantity
            // 2, price 8.00 and no fiscal row report 8.00 for both.
            sql.Append("  coalesce(itfisc.VALORUNITARIO, ip.VALORUNITARIO) as ValorUnitarioFiscal, ");
            sql.Append("  itfisc.VALORRATEIOACRESCIMO as ValorRateadoAcrescimo, ");
            sql.Append("  itfisc.VALORRATEIODESCONTO as ValorRateadoDesconto, ");
            sql.Append("  coalesce(itfisc.VALORLIQUIDO, ip.VALORUNITARIO) as ValorLiquidoFiscal, ");
            sql.Append("  uc.SIGLA as Unidade, ");
            // Uses the same choice of configuration as the goods query, so both lists yield
            // CodigoConfigIcms values that RetornarTributacaoMercadoria can resolve.
            sql.Append("  iif(prod.USACONFIGICMS = 1, cicms.CODIGO, cicmsprod.CODIGO) as CodigoConfigIcms ");
            sql.Append("from ITENSPEDIDO ip ");
            sql.Append("inner join PRODUTODETALHE pdet on pdet.CODIGO = ip.CODIGOPRODUTODETALHE ");
            sql.Append("inner join PRODUTOS prod on prod.CODIGO = pdet.CODIGOPRODUTO ");
            sql.Append("inner join UNIDADECOMERCIALIZACAO uc on uc.CODIGO = prod.CODIGOUNIDADECOMERCIAL ");
            sql.Append("left join ITEMPEDIDOFISCAL itfisc on itfisc.CODIGO = ip.CODIGO ");
            sql.Append("left join CONFIGICMS cicms on cicms.CODIGO = prod.CONFIGICMS ");
            sql.Append("left join CONFIGICMS cicmsprod on cicmsprod.CODIGOPRODUTO = prod.CODIGO ");
            sql.Append("where ");
            // The inner joins plus this type test drop items whose product falls outside types 1
            // and 5.
            sql.Append("  prod.CODIGOPRODUTOTIPO in (1, 5) and ");
            sql.Append("  ip.CODIGOPEDIDO = @CodigoPedido ");
            sql.Append("order by ");
            sql.Append("  ip.CODIGO ");

            FbParameter paramCodigoPedido = new FbParameter("@CodigoPedido", codigoPedido);

            return new SqlExecData<FbParameter>(sql.ToString())
            {
                Parameters = { paramCodigoPedido }
            };
        }

        /// <summary>
        /// Open orders are those not deleted and with no closing date, selected by opening time.
        /// ValorItens is the raw VALORTOTALITENS and may be null, unlike the coalesced total of
        /// closed orders.
        /// </summary>
        private SqlExecData<FbParameter> ObterConsultaRelacaoPedidosAbertosSql(Intervalo<DateTime> intervalo)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select ");
            sql.Append("  ped.CODIGO as Codigo, ");
            sql.Append("  ped.DATAABERTURA as DataHoraAbertura, ");
            sql.Append("  ped.NUMERO as Numero, ");
            sql.Append("  ped.VALORTOTALITENS as ValorItens ");
            sql.Append("from PEDIDOS ped ");
            sql.Append("where ");
            sql.Append("  ped.DATADELETE is null and ");
            sql.Append("  ped.DATAFECHAMENTO is null and ");
            sql.Append("  ped.DATAABERTURA >= @DataInicial and ");
            sql.Append("  ped.DATAABERTURA <= @DataFinal ");
            sql.Append("order by ");
            sql.Append("  ped.CODIGO ");

            FbParameter paramDataInicial = new FbParameter("@DataInicial", intervalo.Inicio);
            FbParameter paramDataFinal = new FbParameter("@DataFinal", intervalo.Termino);

            return new SqlExecData<FbParameter>(sql.ToString())
            {
                Parameters = { paramDataInicial, paramDataFinal }
            };
        }

        /// <summary>
        /// Lighter variant of the closed-order item query: no fiscal values and no ICMS
        /// configuration, only the stored unit price. Deleted items are still included.
        /// </summary>
        private SqlExecData<FbParameter> ObterConsultaRelacaoItensPedidosAbertosSql(int codigoPedido)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select ");
            sql.Append("  ip.CODIGO as Codigo, ");
            sql.Append("  ip.CODIGOPRODUTODETALHE as CodigoPDVProduto, ");
            sql.Append("  ip.DATADELETE as DataExclusao, ");
            sql.Append("  ip.NOMEPRODUTO as NomeProduto, ");
            sql.Append("  ip.QUANTIDADE as Quantidade, ");
            sql.Append("  ip.VALORUNITARIO as ValorUnitario, ");
            sql.Append("  uc.SIGLA as Unidade ");
            sql.Append("from ITENSPEDIDO ip ");
            sql.Append("inner join PRODUTODETALHE pdet on pdet.CODIGO = ip.CODIGOPRODUTODETALHE ");
            sql.Append("inner join PRODUTOS prod on prod.CODIGO = pdet.CODIGOPRODUTO ");
            sql.Append("inner join UNIDADECOMERCIALIZACAO uc on uc.CODIGO = prod.CODIGOUNIDADECOMERCIAL ");
            sql.Append("where ");
            sql.Append("  prod.CODIGOPRODUTOTIPO in (1, 5) and ");
            sql.Append("  ip.CODIGOPEDIDO = @CodigoPedido ");
            sql.Append("order by ");
            sql.Append("  ip.CODIGO ");

            FbParameter paramCodigoPedido = new FbParameter("@CodigoPedido", codigoPedido);

            return new SqlExecData<FbParameter>(sql.ToString())
            {
                Parameters = { paramCodigoPedido }
            };
        }

        /// <summary>
        /// A null TIPOEMISSAO is reported as 1. CpfCnpj takes the CNPJ when present and otherwise
        /// the CPF, and stays null without an NFINFODEST row, which shares NFINFO's CODIGO. No
        /// SITUACAONFCE test is applied here, unlike in the totalling query.
        /// </summary>
        private SqlExecData<FbParameter> ObterRelacaoNotasEmitidasSql(Intervalo<DateTime> intervalo)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select ");
            sql.Append("  nf.CODIGO as Codigo, ");
            sql.Append("  cast(nf.DATAHORAEMISSAO as date) as Data, ");
            sql.Append("  nf.CHAVEACESSO as ChaveAcesso, ");
            sql.Append("  nf.NUMERO as Numero, ");
            sql.Append("  nf.SERIE as Serie, ");
            sql.Append("  coalesce(nf.TIPOEMISSAO, 1) as TipoEmissao, ");
            sql.Append("  info.W10_VDESC as Desconto, ");
            sql.Append("  info.W15_VOUTRO as Acrescimo, ");
            sql.Append("  info.W16_VNF as Valor, ");
            sql.Append("  coalesce(dest.E02_CNPJ, dest.E03_CPF) as CpfCnpj, ");
            sql.Append("  info.CODIGO as CodNFInfo ");
            sql.Append("from NFCE nf ");
            sql.Append("inner join NFINFO info on info.CODIGO = nf.CODNFINFO ");
            sql.Append("left join NFINFODEST dest on dest.CODIGO = info.CODIGO ");
            sql.Append("where ");
            sql.Append("  nf.DATAHORAEMISSAO >= @DataInicial and ");
            sql.Append("  nf.DATAHORAEMISSAO <= @DataFinal ");
            sql.Append("order by ");
            // Data, Serie and Numero refer to the select aliases, so notes are ordered by day,
            // then series and number, whatever their time of day.
            sql.Append("  Data, Serie, ");
            sql.Append("  Numero ");

            FbParameter paramDataInicial = new FbParameter("@DataInicial", intervalo.Inicio);
            FbParameter paramDataFinal = new FbParameter("@DataFinal", intervalo.Termino);

            return new SqlExecData<FbParameter>(sql.ToString())
            {
                Parameters = { paramDataInicial, paramDataFinal }
            };
        }

        /// <summary>
        /// NomeProduto prefers the name stored on the linked order item and falls back to the
        /// product name when the note item has none. NFITEMICMS shares the item's CODIGO and is
        /// left joined, so SituacaoTributaria and AliquotaIcms are null when it is absent.
        /// </summary>
        private SqlExecData<FbParameter> ObterConsultaRelacaoItensNFCeEmitidasSql(long codNFInfo)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select ");
            sql.Append("  item.CODIGO as Codigo, ");
            sql.Append("  item.H02_NITEM as NumeroItem, ");
            sql.Append("  item.I02_CPROD as CodigoProduto, ");
            sql.Append("  item.I10_QCOM as Quantidade, ");
            sql.Append("  item.I10A_VUNCOM as ValorUnitario, ");
            sql.Append("  item.I17_VDESC as Desconto, ");
            sql.Append("  item.I17A_VOUTRO as Acrescimo, ");
            sql.Append("  item.I11_VPROD as ValorTotal, ");
            sql.Append("  coalesce(iped.NOMEPRODUTO, prod.NOME) as NomeProduto, ");
            sql.Append("  uc.SIGLA as Unidade, ");
            sql.Append("  icms.N12_CST as SituacaoTributaria, ");
            sql.Append("  icms.N16_PICMS as AliquotaIcms ");
            sql.Append("from NFITEM item ");
            sql.Append("inner join PRODUTODETALHE pd on pd.CODIGO = item.CODPRDUTODETALHE ");
            sql.Append("inner join PRODUTOS prod on prod.CODIGO = pd.CODIGOPRODUTO ");
            sql.Append("inner join UNIDADECOMERCIALIZACAO uc on uc.CODIGO = prod.CODIGOUNIDADECOMERCIAL ");
            sql.Append("left join ITENSPEDIDO iped on iped.CODIGO = item.CODITEMPEDIDO ");
            sql.Append("left join NFITEMICMS icms on icms.CODIGO = item.CODIGO ");
            sql.Append("where ");
            sql.Append("  item.CODNFINFO = @CodigoNFInfo ");
            sql.Append("order by ");
            sql.Append("  NumeroItem ");

            FbParameter paramCodigoNFInfo = new FbParameter("@CodigoNFInfo", codNFInfo);

            return new SqlExecData<FbParameter>(sql.ToString())
            {
                Parameters = { paramCodigoNFInfo }
            };
        }

        /// <summary>
        /// Grouping repeats the select's coalesce, so notes without a recipient document form one
        /// row keyed ''. coalesce(sum, 0) keeps SomaValor at 0 when every W16_VNF in a group is
        /// null. Only notes whose SITUACAONFCE differs from 0 are counted.
        /// </summary>
        private SqlExecData<FbParameter> ObterConsultaTotalizacaoNotasCpfSql(Intervalo<DateTime> intervalo, string nroDocumento)
        {
            StringBuilder sql = new StringBuilder();
            FbParameter paramNroDocumento = null;

            sql.Append("select ");
            sql.Append("  coalesce(dest.E02_CNPJ, dest.E03_CPF, '') as CpfCnpj, ");
            sql.Append("  count(1) as Quantidade, ");
            sql.Append("  coalesce(sum(info.W16_VNF), 0) as SomaValor ");
            sql.Append("from NFCE nf ");
            sql.Append("inner join NFINFO info on info.CODIGO = nf.CODNFINFO ");
            sql.Append("left join NFINFODEST dest on dest.CODIGO = info.CODIGO ");
            sql.Append("where ");
            sql.Append("  nf.DATAHORAEMISSAO >= @DataInicial and ");
            sql.Append("  nf.DATAHORAEMISSAO <= @DataFinal and ");
            sql.Append("  nf.SITUACAONFCE <> 0 ");
            if (string.IsNullOrEmpty(nroDocumento) == false)
            {
                sql.Append("and ");
                // An 11-character document is matched against E03_CPF and any other length against
                // E02_CNPJ. Filtering on dest drops notes without a recipient row, so the '' group
                // never appears in a filtered result.
                if (nroDocumento.Length == 11)
                {
                    sql.Append("  dest.E03_CPF = @NroDocumento ");
                }
                else
                {
                    sql.Append("  dest.E02_CNPJ = @NroDocumento ");
                }

                paramNroDocumento = new FbParameter("@NroDocumento", nroDocumento);
            }
            sql.Append("group by ");
            sql.Append("  coalesce(dest.E02_CNPJ, dest.E03_CPF, '') ");
            sql.Append("order by ");
            sql.Append("  CpfCnpj ");

            FbParameter paramDataInicial = new FbParameter("@DataInicial", intervalo.Inicio);
            FbParameter paramDataFinal = new FbParameter("@DataFinal", intervalo.Termino);

            SqlExecData<FbParameter> exec = new SqlExecData<FbParameter>(sql.ToString());
            exec.Parameters.Add(paramDataInicial);
            exec.Parameters.Add(paramDataFinal);
            // The document parameter is added only when its placeholder was written, keeping the
            // SQL and the parameter list in step.
            if (paramNroDocumento != null)
            {
                exec.Parameters.Add(paramNroDocumento);
            }

            return exec;
        }

        /// <summary>
        /// Stacks two integration tables with union all, each branch labelling its rows with a
        /// fixed origin name. Only rows already tied to a local order are kept, filtered by
        /// insertion time on both inclusive bounds. An order reached through several request rows
        /// appears once per row, sorted by CodigoPedido.
        /// </summary>
        private SqlExecData<FbParameter> ObterConsultaRequisicoesExternasSql(Intervalo<DateTime> intervalo)
        {
            StringBuilder sql = new StringBuilder();

            sql.Append("select ");
            sql.Append("  CodigoPedido, Origem, ");
            sql.Append("  CodigoOrigem, Status, ");
            sql.Append("  DataInsercao ");
            sql.Append("from( ");
            sql.Append("  select ");
            // The origin name is a fixed literal per source table. CodigoOrigem holds the iFood
            // order code or the MeldaNia GUID, depending on the source.
            sql.Append("    ifood.CODIGOPEDIDOCONSUMER as CodigoPedido, 'iFood' as Origem, ");
            sql.Append("    ifood.CODIGOPEDIDOIFOOD as CodigoOrigem, ifood.STATUS as Status, ");
            sql.Append("    ifood.DATAINSERT as DataInsercao ");
            sql.Append("  from IFOODPEDIDO ifood ");
            sql.Append("  where ");
            sql.Append("    CODIGOPEDIDOCONSUMER is not null and ");
            sql.Append("    DATAINSERT >= @DataInicial and ");
            sql.Append("    DATAINSERT <= @DataFinal ");
            sql.Append("  union all ");
            sql.Append("  select ");
            sql.Append("    dino.CODIGOPEDIDOCONSUMER as CodigoPedido, 'MeldaNia' as Origem, ");
            sql.Append("    dino.GUIDPEDIDOMELDANIA as CodigoOrigem, dino.STATUS as Status, ");
            sql.Append("    dino.DATAINSERT as DataInsercao ");
            sql.Append("  from MELDANIAPEDIDO dino ");
            sql.Append("  where ");
            sql.Append("    CODIGOPEDIDOCONSUMER is not null and ");
            sql.Append("    DATAINSERT >= @DataInicial and ");
            sql.Append("    DATAINSERT <= @DataFinal ");
            sql.Append(") temp ");
            sql.Append("order by ");
            sql.Append("  CodigoPedido ");

            FbParameter paramDataInicial = new FbParameter("@DataInicial", intervalo.Inicio);
            FbParameter paramDataFinal = new FbParameter("@DataFinal", intervalo.Termino);

            SqlExecData<FbParameter> exec = new SqlExecData<FbParameter>(sql.ToString());
            exec.Parameters.Add(paramDataInicial);
            exec.Parameters.Add(paramDataFinal);

            return exec;
        }
    }
}
