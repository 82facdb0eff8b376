/*
 * Awards and spends customer loyalty balances for orders, both as fixed points per purchased
 * product and as a percentage of the sale kept as cashback. PontuarFidelidade checks that the
 * order qualifies and loads the active promotional and cashback campaigns. It runs GerarPontos or
 * GerarCashback for each campaign, saves the shared context after every one, and merges their
 * summaries into one result for display. ResgatarProduto spends a balance by adding an item
 * through PedidoService on the same context, and ResgatarCashback spends one by writing a debit
 * row. GerarPontos, GerarCashback and ResgatarCashback chain each new ledger row's SALDOANTERIOR
 * to the last row's SALDOAFINAL, and they refuse to continue when that value differs from the
 * participation's SALDOATUAL.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Common.Responses;
using Consumer.Resources.Services;
using Consumer.Services.Pedido;
using Consumer.Services.Extensoes;
using Consumer.ServiceAbstractions.Services.Promocoes;
using Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.Fidelidade;

/// <summary>
/// All queries and all staged changes go through the inherited Db. An entity added by one method is
/// written by whichever SaveChanges call next runs on that context.
/// </summary>
public class FidelidadeService : ServiceContext
{
    public FidelidadeService()
    {
    }

    public FidelidadeService(ILogger logger, string connectionString) : base(logger, connectionString)
    {
    }

    public FidelidadeService(ILogger logger, ConsumerContext context) : base(logger, context)
    {
    }

    #region Métodos Privados

    /// <summary>
    /// Returns the campaigns that have no DATADELETE, carry the active status text, and have a TIPO
    /// in the set that FidelidadeFacade.RetornarFiltroTipos builds for the requested kind. A query
    /// failure becomes an unsuccessful ListResponse carrying the innermost exception message, so no
    /// exception reaches the caller.
    /// </summary>
    private ListResponse<CAMPANHA> SelecionarCampanhasAtivas(TiposCampanhaFidelidade tipo)
    {
        ListResponse<CAMPANHA> response = null;

        // The filter list is built outside the try, so a failure while building it is not turned
        // into a response.
        var tipos = FidelidadeFacade.RetornarFiltroTipos(tipo);

        try
        {
            response = new ListResponse<CAMPANHA>(Db.CAMPANHA
                .Where(r => r.DATADELETE == null &&
                            r.STATUS == TextosFidelidade.CampanhaAtiva &&
                            tipos.Contains(r.TIPO))
                .ToList());
        }
        catch (Exception e)
        {
            response = new ListResponse<CAMPANHA>(false, PadraoRes.ErroAoPesquisar + Environment.NewLine + e.GetInnerMostExceptionMessage());
        }

        return response;
    }

    /// <summary>
    /// Sorts an order into three outcomes. An order with no customer contact, or one for which
    /// pedido.IsMeldaNia() or pedido.IsDeliveryHub() is true, gives a successful response with Apto
    /// false and a Motivo. A deleted order, or a closed order when reprocessar is false, gives an
    /// unsuccessful response. Any other order gives Apto true with the loaded order. Callers depend
    /// on this split: PontuarFidelidade answers NenhumPontoGanho for the first outcome but reports
    /// an error for the second.
    /// </summary>
    private SingleResponse<PedidoAptoDto> SelecionarPedidoApto(int codigoPedido, bool reprocessar)
    {
        SingleResponse<PedidoAptoDto> response = null;

        try
        {
            var pedido = Db.PEDIDOS
                .FirstOrDefault(p => p.CODIGO == codigoPedido);

            if (pedido.CODIGOCONTATOCLIENTE is null)
            {
                response = new SingleResponse<PedidoAptoDto>(new PedidoAptoDto
                {
                    Apto = false,
                    Motivo = FidelidadeServiceRes.ClienteNaoSelecionado
                });
                return response;
            }

            if (pedido.IsMeldaNia() || pedido.IsDeliveryHub())
            {
                response = new SingleResponse<PedidoAptoDto>(new PedidoAptoDto
                {
                    Apto = false,
                    Motivo = FidelidadeServiceRes.PedidosIntegradosOnlineNaoAptos
                });
                return response;
            }

            // These checks run after the two not-apto cases. A deleted order that also has no
            // customer is therefore reported as not apto rather than as an error.
            if (pedido.DATADELETE is not null)
                throw new ResponseException(FidelidadeServiceRes.PedidoExcluido);

            // Reprocessing lifts only the closed-order check; a deleted order fails either way.
            if (!reprocessar)
            {
                if (pedido.DATAFECHAMENTO is not null)
                    throw new ResponseException(FidelidadeServiceRes.PedidoFinalizado);
            }

            response = new SingleResponse<PedidoAptoDto>(new PedidoAptoDto
            {
                Apto = true,
                Pedido = pedido
            });
        }
        catch (ResponseException e)
        {
            response = new SingleResponse<PedidoAptoDto>(e);
        }
        catch (Exception e)
        {
            response = new SingleResponse<PedidoAptoDto>(false, PadraoRes.ErroAoPesquisar + Environment.NewLine + e.GetInnerMostExceptionMessage());
        }

        return response;
    }

    /// <summary>
    /// Reports whether an order item may earn credit. Rule violations still give a successful
    /// response with the rule's message. These are: the item is not found, the item is
    /// soft-deleted, or invalidarItemCombo is true and the item's parent has CODIGOITEMPEDIDOTIPO
    /// 3. Callers must therefore test both Success and Model.Value. Only unexpected errors are
    /// logged and give an unsuccessful response.
    /// </summary>
    private SingleResponse<ValidResponse> VerificarItemApto(int codigoItem, bool invalidarItemCombo = true)
    {
        SingleResponse<ValidResponse> response;
        // Created before the try, so the RuleValidationException handler can attach the message to
        // a ValidResponse whose Value was never set to true.
        var validResponse = new ValidResponse();

        try
        {
            var itemPedido = Db.ITENSPEDIDO.Where(r => r.CODIGO == codigoItem).FirstOrDefault();

            if (itemPedido is null)
                throw new RuleValidationException(string.Format(FidelidadeServiceRes.ItemXNaoEncontrado, codigoItem));

            if (itemPedido.DATADELETE is not null)
                throw new RuleValidationException(string.Format(FidelidadeServiceRes.ItemXExcluido, codigoItem));

            if (itemPedido.CODIGOPAI is not null)
            {
                // ITEMPEDIDOPAI is read only when CODIGOPAI is set. Every call in this class uses
                // the default true, so items under such a parent never earn credit.
                if (invalidarItemCombo && itemPedido.ITEMPEDIDOPAI.CODIGOITEMPEDIDOTIPO == 3)
                    throw new RuleValidationException(string.Format(FidelidadeServiceRes.ItemXPertenceCombo, codigoItem));
            }

            validResponse = new ValidResponse
            {
                Value = true,
                Message = string.Format(FidelidadeServiceRes.ItemXPassouValidacao, codigoItem),
            };

            response = new SingleResponse<ValidResponse>(validResponse);
        }
        catch (RuleValidationException e)
        {
            validResponse.Message = e.Message;
            response = new SingleResponse<ValidResponse>(validResponse);
        }
        catch (Exception e)
        {
            Logger?.WriteException(e);
            response = new SingleResponse<ValidResponse>(e, FidelidadeServiceRes.ErroVerificarItemApto);
        }

        return response;
    }

    /// <summary>
    /// Loads one participation by its code, but only if the participation and its campaign have no
    /// DATADELETE, the campaign is active, and its TIPO passes the type filter. Any miss, whatever
    /// the reason, returns the CampanhaPausada message as an unsuccessful response.
    /// </summary>
    private SingleResponse<CAMPANHACONTATO> SelecionarCampanhaContatoValida(int codigoCampanhaContato, TiposCampanhaFidelidade tipo)
    {
        SingleResponse<CAMPANHACONTATO> response = null;

        var tipos = FidelidadeFacade.RetornarFiltroTipos(tipo);

        try
        {
            var campanhaContato = Db.CAMPANHACONTATO
                .FirstOrDefault(w => w.CODIGO == codigoCampanhaContato &&
                                     w.DATADELETE == null &&
                                     w.CAMPANHA.DATADELETE == null &&
                                     w.CAMPANHA.STATUS == TextosFidelidade.CampanhaAtiva &&
                                     tipos.Contains(w.CAMPANHA.TIPO));
            if (campanhaContato is null)
                throw new ResponseException(FidelidadeServiceRes.CampanhaPausada);

            response = new SingleResponse<CAMPANHACONTATO>(campanhaContato);
        }
        catch (ResponseException e)
        {
            response = new SingleResponse<CAMPANHACONTATO>(e);
        }
        catch (Exception e)
        {
            response = new SingleResponse<CAMPANHACONTATO>(e, string.Format(PadraoRes.ErroAoSelecionarX, "campanha"));
        }

        return response;
    }

    /// <summary>
    /// Credits fixed points for each eligible item of the order in one points campaign and returns
    /// a summary of what was earned. It only stages new ledger rows and balance changes on Db;
    /// PontuarFidelidade saves them right after the call.
    /// </summary>
    private SingleResponse<ResumoTransacaoFidelidade> GerarPontos(CAMPANHA campanha, int codigoPedido, bool reprocessarPedido = false)
    {
        SingleResponse<ResumoTransacaoFidelidade> response = null;

        var resumoTransacao = new ResumoTransacaoFidelidade();

        try
        {
            resumoTransacao.Campanha = ObterDadosCampanha(campanha);

            // The order is validated again here, so this method stops on its own if it is called
            // for an order that is not apto.
            var pedidoApto = SelecionarPedidoApto(codigoPedido, reprocessarPedido);

            if (!pedidoApto.Success)
                throw new ResponseException(pedidoApto);

            if (!pedidoApto.Model.Apto)
                throw new ResponseException(pedidoApto.Model.Motivo);

            var pedido = pedidoApto.Model.Pedido;

            // Keeps one participation per campaign and customer. If none exists, a new one with a
            // zero balance is added to the context and is inserted with the ledger rows on the
            // next save. The ?? 0 does not apply here, because SelecionarPedidoApto already
            // rejected orders without a customer contact.
            var campanhaContato = Db.CAMPANHACONTATO
                .FirstOrDefault(w => w.CODIGOCAMPANHA == campanha.CODIGO &&
                                     w.CODIGOCONTATO == pedido.CODIGOCONTATOCLIENTE &&
                                     w.DATADELETE == null);

            if (campanhaContato is null)
            {
                campanhaContato = new CAMPANHACONTATO
                {
                    CODIGOCAMPANHA = campanha.CODIGO,
                    CODIGOCONTATO = pedido.CODIGOCONTATOCLIENTE ?? 0,
                    SALDOATUAL = 0,
                    DATAINSERT = DateTime.Now
                };
                Db.CAMPANHACONTATO.Add(campanhaContato);
            }

            var saldoAnterior = 0m;

            // The ledger is ordered by CODIGO, so the last row is the newest one. Its SALDOAFINAL
            // must equal SALDOATUAL before anything is added. For example, a last row of 40 with
            // SALDOATUAL 45 stops the whole campaign with the inconsistent-balance message. With
            // no rows, the chain starts from 0.
            var extrato = Db.CAMPANHAEXTRATO
                            .Where(w => w.CODIGOCAMPANHACONTATO == campanhaContato.CODIGO && w.DATADELETE == null)
                            .OrderBy(o => o.CODIGO)
                            .ToList();

            if (extrato.Count > 0)
            {
                saldoAnterior = extrato.LastOrDefault().SALDOAFINAL;

                if (saldoAnterior != campanhaContato.SALDOATUAL)
                    throw new ResponseException($"{campanha.NOME}\r\nSaldo inconsistente. Contate o suporte.");
            }

            // Only non-deleted CAMPANHAITENSCOMPRA entries decide which product details earn
            // points. An empty list means nothing is credited.
            var produtosPontuaveis = campanha.CAMPANHAITENSCOMPRA
                        .Where(w => w.DATADELETE == null)
                        .ToList();

            // Skips items that already have a ledger row in this participation or in any saved
            // ledger row, so an item credited earlier, or by another campaign, is not credited
            // again. The sequence is deferred, so both filters and the database check run again
            // for each loop below. Rows added in this call but not yet saved are not seen by the
            // database check.
            var itensPedido = pedido.ITENSPEDIDO
                                .Where(w => !extrato.Any(a => a.CODIGOITEMPEDIDO == w.CODIGO))
                                .Where(w => !Db.CAMPANHAEXTRATO.Any(a => a.CODIGOITEMPEDIDO == w.CODIGO));

            // Parts of a custom combo are kept out of the first loop. The second loop handles the
            // combo head and credits it as one unit.
            var itensTipoPersonalizado = new List<int?>
            {
                (int)ProdutoTipoPersonalizado.ComboPersonalizadoItem,
                (int)ProdutoTipoPersonalizado.ComboPersonalizadoComplemento
            };

            // For plain items, the credit is QUANTIDADE converted with ToInt32 times
            // PONTUACAOCOMPRA. Example: 2 units at 5 points each, on a previous balance of 30,
            // give VALORCREDITO 10 and SALDOAFINAL 40.
            foreach (var item in itensPedido.Where(w => !itensTipoPersonalizado.Contains(w.CODIGOITEMPEDIDOTIPO)))
            {
                var isItemApto = VerificarItemApto(item.CODIGO);

                if (isItemApto.Success && isItemApto.Model.Value)
                {
                    if (produtosPontuaveis.Any(w => w.CODIGOPRODUTODETALHE == item.CODIGOPRODUTODETALHE))
                    {
                        var pe = new CAMPANHAEXTRATO
                        {
                            CODIGOCAMPANHACONTATO = campanhaContato.CODIGO,
                            CODIGOITEMPEDIDO = item.CODIGO,
                            SALDOANTERIOR = saldoAnterior,
                            VALORCREDITO = item.QUANTIDADE.ToInt32() * campanha.PONTUACAOCOMPRA,
                            VALORDEBITO = null
                        };

                        pe.SALDOAFINAL = pe.SALDOANTERIOR + (pe.VALORCREDITO ?? 0);

                        // The plural currency name is used only for credits above 1, so a credit
                        // of exactly 1 uses MOEDASINGULAR.
                        var moeda = pe.VALORCREDITO > 1 ? campanha.MOEDAPLURAL : campanha.MOEDASINGULAR;

                        pe.OBSERVACAO = String.Format("Ganhou {0} {1} pela compra de {2} {3} [Pedido {4}]", pe.VALORCREDITO ?? 0, moeda, item.QUANTIDADE ?? 0, item.NOMEPRODUTO, item.CODIGOPEDIDO);

                        pe.DATAINSERT = DateTime.Now;

                        // The participation's balance and the running saldoAnterior move together.
                        // The next row then starts where this one ended, and the consistency check
                        // passes on the next run.
                        campanhaContato.SALDOATUAL = pe.SALDOAFINAL;
                        campanhaContato.DATAUPDATE = DateTime.Now;

                        Db.CAMPANHAEXTRATO.Add(pe);

                        resumoTransacao.TotalGanho += (pe.VALORCREDITO ?? 0).ToInt32();

                        saldoAnterior = pe.SALDOAFINAL;
                    }
                }
            }

            // Each custom combo head earns exactly one PONTUACAOCOMPRA, whatever its QUANTIDADE.
            // This requires the head to be apto, its product to be scorable, and every complement
            // under it (CODIGOPAI equal to the head's code) to be scorable too. A head with no
            // complements passes the All check, because All is true on an empty sequence; its
            // observation then ends with " ()".
            foreach (var item in itensPedido.Where(w => w.CODIGOITEMPEDIDOTIPO == (int)ProdutoTipoPersonalizado.ComboPersonalizadoItem))
            {
                var isItemApto = VerificarItemApto(item.CODIGO);

                if (!(isItemApto.Success && isItemApto.Model.Value))
                    continue;

                if (!produtosPontuaveis.Any(w => w.CODIGOPRODUTODETALHE == item.CODIGOPRODUTODETALHE))
                    continue;

                if (!itensPedido
                    .Where(w => w.CODIGOPAI == item.CODIGO && w.CODIGOITEMPEDIDOTIPO == (int)ProdutoTipoPersonalizado.ComboPersonalizadoComplemento)
                    .Select(s => s.CODIGOPRODUTODETALHE)
                    .All(a => produtosPontuaveis
                        .Select(s => s.CODIGOPRODUTODETALHE)
                        .Contains(a.Value))
                   )
                {
                    Logger?.WriteInfo($"Nem todas as partes fazem parte da pontuação (pedido {item.CODIGOPEDIDO}, produto {item.NOMEPRODUTO}).");
                    continue;
                }

                var complementos = itensPedido
                    .Where(w => w.CODIGOPAI == item.CODIGO && w.CODIGOITEMPEDIDOTIPO == (int)ProdutoTipoPersonalizado.ComboPersonalizadoComplemento)
                    .Select(s => s.NOMEPRODUTO);

                var nomeComplementos = " (" + String.Join(", ", complementos) + ")";

                var quantidade = 1;

                var pe = new CAMPANHAEXTRATO
                {
                    CODIGOCAMPANHACONTATO = campanhaContato.CODIGO,
                    CODIGOITEMPEDIDO = item.CODIGO,
                    SALDOANTERIOR = saldoAnterior,
                    VALORCREDITO = quantidade * campanha.PONTUACAOCOMPRA,
                    VALORDEBITO = null
                };

                pe.SALDOAFINAL = pe.SALDOANTERIOR + (pe.VALORCREDITO ?? 0);

                var moeda = pe.VALORCREDITO > 1 ? campanha.MOEDAPLURAL : campanha.MOEDASINGULAR;

                pe.OBSERVACAO = String.Format("Ganhou {0} {1} pela compra de {2} {3} [Pedido {4}]",
                        pe.VALORCREDITO ?? 0,
                        moeda,
                        quantidade,
                        item.NOMEPRODUTO + nomeComplementos,
                        item.CODIGOPEDIDO);

                pe.DATAINSERT = DateTime.Now;

                campanhaContato.SALDOATUAL = pe.SALDOAFINAL;
                campanhaContato.DATAUPDATE = DateTime.Now;

                Db.CAMPANHAEXTRATO.Add(pe);

                resumoTransacao.TotalGanho += (pe.VALORCREDITO ?? 0).ToInt32();

                saldoAnterior = pe.SALDOAFINAL;
            }

            // SaldoFinal is the running balance after the last credit, converted with ToInt32.
            // With no eligible items, it equals the balance read from the ledger.
            resumoTransacao.Sucesso = true;
            resumoTransacao.SaldoFinal = saldoAnterior.ToInt32();
            response = new SingleResponse<ResumoTransacaoFidelidade>(true, "Transação realizada com sucesso.") { Model = resumoTransacao };
        }
        catch (ResponseException re)
        {
            // A ResponseException keeps its own message, such as the not-apto reason or the
            // inconsistent-balance text.
            response = new SingleResponse<ResumoTransacaoFidelidade>(re);
        }
        catch (Exception e)
        {
            // Other errors are prefixed with the campaign name, so the caller can tell which
            // campaign failed.
            response = new SingleResponse<ResumoTransacaoFidelidade>(false, campanha.NOME + "\r\n" + e.Message);
        }

        return response;
    }

    /// <summary>
    /// Credits a percentage of each eligible item's money value in one cashback campaign. It
    /// validates the order, finds or creates the participation, and checks the ledger chain in the
    /// same way as GerarPontos. It differs in how it selects items, it gives credits an expiry
    /// date, and it also leaves saving to the caller.
    /// </summary>
    private SingleResponse<ResumoTransacaoFidelidade> GerarCashback(CAMPANHA campanha, int codigoPedido, bool reprocessarPedido = false)
    {
        SingleResponse<ResumoTransacaoFidelidade> response = null;

        var resumoTransacao = new ResumoTransacaoFidelidade();

        try
        {
            resumoTransacao.Campanha = ObterDadosCampanha(campanha);

            var pedidoApto = SelecionarPedidoApto(codigoPedido, reprocessarPedido);

            if (!pedidoApto.Success)
                throw new ResponseException(pedidoApto);

            if (!pedidoApto.Model.Apto)
                throw new ResponseException(pedidoApto.Model.Motivo);

            var pedido = pedidoApto.Model.Pedido;

            var campanhaContato = Db.CAMPANHACONTATO
                .FirstOrDefault(w => w.CODIGOCAMPANHA == campanha.CODIGO &&
                                     w.CODIGOCONTATO == pedido.CODIGOCONTATOCLIENTE &&
                                     w.DATADELETE == null);

            if (campanhaContato is null)
            {
                campanhaContato = new CAMPANHACONTATO
                {
                    CODIGOCAMPANHA = campanha.CODIGO,
                    CODIGOCONTATO = pedido.CODIGOCONTATOCLIENTE ?? 0,
                    SALDOATUAL = 0,
                    DATAINSERT = DateTime.Now
                };
                Db.CAMPANHACONTATO.Add(campanhaContato);
            }

            decimal saldoAnterior;
            saldoAnterior = 0m;

            var extrato = Db.CAMPANHAEXTRATO
                .Where(w => w.CODIGOCAMPANHACONTATO == campanhaContato.CODIGO && w.DATADELETE == null)
                .OrderBy(o => o.CODIGO)
                .ToList();

            if (extrato.Count > 0)
            {
                saldoAnterior = extrato.LastOrDefault().SALDOAFINAL;

                if (saldoAnterior != campanhaContato.SALDOATUAL)
                    throw new ResponseException($"{campanha.NOME}\r\nSaldo inconsistente. Contate o suporte.");
            }

            // Desconsidera itens já gravados no extrato e de pontuações anteriores (por algum erro ou reprocessamento).
            var itensPedido = pedido.ITENSPEDIDO
                .Where(w => !extrato.Any(a => a.CODIGOITEMPEDIDO == w.CODIGO))
                .Where(w => !Db.CAMPANHAEXTRATO.Any(a => a.CODIGOITEMPEDIDO == w.CODIGO));

            // Desconsidera partes do combo personalizado.
            itensPedido = itensPedido.Where(w => !w.DATADELETE.HasValue && w.CODIGOITEMPEDIDOTIPO != (int)ProdutoTipoPersonalizado.ComboPersonalizadoDoces);

            // Desconsidera itens não pontuáveis pela campanha.
            var produtosPontuaveis = campanha.CAMPANHAITENSCOMPRA
                .Where(w => w.DATADELETE == null)
                .Select(s => s.CODIGOPRODUTODETALHE)
                .ToList();
            // An empty list of scorable products fails the whole campaign with its own message.
            // GerarPontos, by contrast, simply credits nothing in that case. Items are matched
            // through CODIGOPRODUTODETALHE.Value, so a remaining item without a product detail
            // throws and is reported by the general catch with the campaign name.
            if (produtosPontuaveis.Count() > 0)
            {
                itensPedido = itensPedido.Where(w => produtosPontuaveis.Contains(w.CODIGOPRODUTODETALHE.Value));
            }
            else
            {
                throw new ResponseException("Não existem produtos pontuáveis.");
            }

            // When VALIDADE is above zero, credits expire at midnight VALIDADE days after today.
            // For example, VALIDADE 30 at any hour of day X gives 00:00 of day X+30. Zero or less
            // leaves DATAVALIDADE null.
            DateTime? dataLimiteCashback = null;

            if (campanha.VALIDADE > 0)
            {
                dataLimiteCashback = DateTime.Now.AddDays(campanha.VALIDADE).Date;
            }

            foreach (var item in itensPedido)
            {
                var isItemApto = VerificarItemApto(item.CODIGO);

                if (!(isItemApto.Success && isItemApto.Model.Value))
                    continue;

                // An item earns when its quantity is positive. With VERIFICACOMPLEMENTOS "S", it
                // also earns when its total including complements is positive. That second case
                // lets an item without a positive quantity earn from its complements, and it
                // selects the second observation text.
                var pontuaPorQuantidade = item.QUANTIDADE > 0;

                var pontuaPorComplementos = campanha.VERIFICACOMPLEMENTOS == "S" && item.ValorTotalComComplementos > 0;

                if (!(pontuaPorQuantidade || pontuaPorComplementos))
                    continue;

                decimal valorPontuavel = 0;
                string observacaoComplemento = "";

                // "S" bases the credit on ValorTotalComComplementos and marks the text with "
                // +Compl."; any other value uses ValorTotal.
                if (campanha.VERIFICACOMPLEMENTOS == "S")
                {
                    valorPontuavel = item.ValorTotalComComplementos;
                    observacaoComplemento = " +Compl.";
                }
                else
                    valorPontuavel = item.ValorTotal;

                // VALORCREDITO is the value times PONTUACAOCOMPRA divided by 100, passed through
                // FormatacaoHelper.Truncar with 2 places. Example: an item worth 37.90 in a 5%
                // campaign gives 1.895 before that step.
                var pe = new CAMPANHAEXTRATO
                {
                    CODIGOCAMPANHACONTATO = campanhaContato.CODIGO,
                    CODIGOITEMPEDIDO = item.CODIGO,
                    SALDOANTERIOR = saldoAnterior,
                    VALORCREDITO = Convert.ToDecimal(FormatacaoHelper.Truncar(valorPontuavel * (Convert.ToDecimal(campanha.PONTUACAOCOMPRA) / 100), 2)),
                    VALORDEBITO = null
                };

                pe.SALDOAFINAL = pe.SALDOANTERIOR + (pe.VALORCREDITO ?? 0);
                // The new balance goes through the same Truncar call with 2 places, matching the
                // credit.
                pe.SALDOAFINAL = FormatacaoHelper.Truncar(pe.SALDOAFINAL, 2);

                if (pontuaPorQuantidade)
                    pe.OBSERVACAO = String.Format("Ganhou {0}% de Cashback ({1:n2}) pela compra de {2} {3} [Pedido {4}]", campanha.PONTUACAOCOMPRA, pe.VALORCREDITO ?? 0, item.QUANTIDADE, item.NOMEPRODUTO + observacaoComplemento, item.CODIGOPEDIDO);
                else
                    pe.OBSERVACAO = String.Format("Ganhou {0}% de Cashback ({1:n2}) pela adição de compl. em {2} [Pedido {3}]", campanha.PONTUACAOCOMPRA, pe.VALORCREDITO ?? 0, item.NOMEPRODUTO, item.CODIGOPEDIDO);

                pe.DATAVALIDADE = dataLimiteCashback;

                pe.DATAINSERT = DateTime.Now;

                campanhaContato.SALDOATUAL = pe.SALDOAFINAL;
                campanhaContato.DATAUPDATE = DateTime.Now;

                Db.CAMPANHAEXTRATO.Add(pe);

                // Unlike GerarPontos, TotalGanho here keeps the decimal amount instead of
                // converting it with ToInt32.
                resumoTransacao.TotalGanho += pe.VALORCREDITO ?? 0;

                saldoAnterior = pe.SALDOAFINAL;
            }

            resumoTransacao.Sucesso = true;
            resumoTransacao.SaldoFinal = saldoAnterior;
            response = new SingleResponse<ResumoTransacaoFidelidade>(true, "Transação realizada com sucesso.") { Model = resumoTransacao };
        }
        catch (ResponseException ex) { response = new SingleResponse<ResumoTransacaoFidelidade>(false, ex.Message); }
        catch (Exception e) { response = new SingleResponse<ResumoTransacaoFidelidade>(false, campanha.NOME + "\r\n" + e.Message); }

        return response;
    }
    #endregion

    #region Métodos Públicos

    /// <summary>
    /// When false, PontuarFidelidade skips every cashback campaign; promotional campaigns are
    /// processed either way. Defaults to true.
    /// </summary>
    public bool CashbacEmProducao { get; set; } = true;

    /// <summary>
    /// Após ser fechado um pedido, esse método é chamado para avaliar se existe algo a ser registrado em campanhas de promoção e cashback. 
    /// </summary> 
    public SingleResponse<RetornoTransacaoFidelidade> PontuarFidelidade(int codigoPedido, bool reprocessarPedido = false)
    {
        SingleResponse<RetornoTransacaoFidelidade> response = null;

        RetornoTransacaoFidelidade retornoTransacao = null;

        ResumoTransacaoFidelidade resumoTransacao = null;

        var resumos = new List<ResumoTransacaoFidelidade>();

        var gerouAlgo = false;

        try
        {
            // An order that is not apto is not an error here: the caller gets a successful
            // response with NenhumPontoGanho. A deleted order, or a closed order when not
            // reprocessing, fails.
            var pedidoApto = SelecionarPedidoApto(codigoPedido, reprocessarPedido);

            if (!pedidoApto.Success)
                throw new ResponseException(pedidoApto);

            if (!pedidoApto.Model.Apto)
            {
                retornoTransacao = new RetornoTransacaoFidelidade
                {
                    Opcao = OpcoesTransacaoFidelidade.NenhumPontoGanho
                };

                response = new SingleResponse<RetornoTransacaoFidelidade>(retornoTransacao);

                return response;
            }

            var pedido = pedidoApto.Model.Pedido;

            // Default - Campanha PontoFiel
            var campanhas = SelecionarCampanhasAtivas(TiposCampanhaFidelidade.Promocao);

            if (!campanhas.Success)
                throw new ResponseException(campanhas);

            var campanhasPromocao = campanhas.Model;

            // Especiais - Campanha Cashback
            campanhas = SelecionarCampanhasAtivas(TiposCampanhaFidelidade.Cashback);

            if (!campanhas.Success)
                throw new ResponseException(campanhas);

            var campanhasCashBack = campanhas.Model;

            // Each campaign is saved before the next one runs. This makes the saved-ledger check
            // in GerarPontos and GerarCashback see items just credited. An item credited by one
            // campaign is therefore skipped by every later campaign, including every cashback
            // campaign, since promotional ones run first. A failed campaign does not stop the
            // loop; when its Model is null, it is left out of the summaries.
            foreach (var campanha in campanhasPromocao)
            {
                // gerouAlgo records that at least one campaign was reached, even one later skipped
                // for its end date or one that credited nothing.
                gerouAlgo = true;
                resumoTransacao = GerarPontos(campanha, pedido.CODIGO, reprocessarPedido).Model;
                Db.SaveChanges();

                if (resumoTransacao is not null)
                    resumos.Add(resumoTransacao);
            }

            if (CashbacEmProducao)
            {
                foreach (var campanha in campanhasCashBack)
                {
                    gerouAlgo = true;

                    var geraCashback = true;

                    // Se campanha tiver Data de termino, não deve permitir gerar Cashback para pedidos após essa data.
                    if (campanha.DATALIMITE.HasValue)
                    {
                        // The comparison uses dates only, so a campaign ending today still
                        // credits. For example, DATALIMITE at 00:00 today still passes at 23:59
                        // today.
                        geraCashback = campanha.DATALIMITE.Value.Date >= DateTime.Now.Date;
                    }

                    if (geraCashback)
                    {
                        resumoTransacao = GerarCashback(campanha, pedido.CODIGO, reprocessarPedido).Model;
                        Db.SaveChanges();

                        if (resumoTransacao is not null)
                            resumos.Add(resumoTransacao);
                    }
                }
            }

            // Starts as ExibirCampanhas. This remains the answer when campaigns were reached but
            // none returned a summary.
            retornoTransacao = new RetornoTransacaoFidelidade()
            {
                ModoVisualizacao = ModoVisualizacaoExtrato.ConsolidarItensCompra,
                NomeCliente = pedido.CONTATOS.NOME,
                Opcao = OpcoesTransacaoFidelidade.ExibirCampanhas
            };

            // With summaries, a positive total shows the points summary; otherwise the answer is
            // NenhumPontoGanho. Without summaries and without any campaign reached, the answer is
            // NenhumaCampanhaAtiva.
            if (resumos.Count > 0)
            {
                if (resumos.Sum(s => s.TotalGanho) > 0)
                {
                    // Resumos por Tipo
                    var resumosPotuacao = resumos
                        .Where(w => w.TotalGanho > 0)
                        .GroupBy(g => g.Campanha.Tipo)
                        .Select(s => new
                        {
                            Tipo = s.Key
                        })
                        .ToList();

                    // Types are matched with string Contains, so any TIPO containing one of the
                    // type texts counts. Gains of points or stamps together with cashback give
                    // CampanhaPCEcashback.
                    var contemPontosOuCarimbos = resumosPotuacao.Any(a => a.Tipo.Contains(TextosFidelidade.TipoCampanhaPontos) || a.Tipo.Contains(TextosFidelidade.TipoCampanhaCarimbos));
                    var contemCashback = resumosPotuacao.Any(a => a.Tipo.Contains(TextosFidelidade.TipoCampanhaCashback));

                    retornoTransacao.Opcao = OpcoesTransacaoFidelidade.ExibirResumoPontuacao;

                    if (contemPontosOuCarimbos && contemCashback)
                        retornoTransacao.TipoVisualizacao = TipoVisualizacaoExtrato.CampanhaPCEcashback;
                    else if (contemPontosOuCarimbos)
                        retornoTransacao.TipoVisualizacao = TipoVisualizacaoExtrato.CampanhaPCE;
                    else if (contemCashback)
                        retornoTransacao.TipoVisualizacao = TipoVisualizacaoExtrato.CampanhaCashback;

                    // Only campaigns that earned something are listed, each turned into display
                    // texts by the summary's own description methods.
                    retornoTransacao.Resumos = resumos
                        .Where(w => w.TotalGanho > 0)
                        .Select(s => new ResumoPontuacaoViewModel()
                        {
                            NomeCampanha = s.NomeCampanha(),
                            TotalResgatadoDescricao = s.TotalResgatadoDescricao(),
                            TotalGanhoDescricao = s.TotalGanhoDescricao(),
                            SaldoFinalDescricao = s.SaldoFinalDescricao()
                        })
                        .ToList();
                }
                else
                    retornoTransacao.Opcao = OpcoesTransacaoFidelidade.NenhumPontoGanho;
            }
            else if (!gerouAlgo)
                retornoTransacao.Opcao = OpcoesTransacaoFidelidade.NenhumaCampanhaAtiva;

            response = new SingleResponse<RetornoTransacaoFidelidade>(retornoTransacao);
        }
        catch (ResponseException re)
        {
            response = new SingleResponse<RetornoTransacaoFidelidade>(false, re.Message);
        }
        catch (Exception e)
        {
            response = new SingleResponse<RetornoTransacaoFidelidade>(e, FidelidadeServiceRes.ErroAoPontuar);
        }

        return response;
    }

    /// <summary>
    /// Método usado quando na adição de item ao pedido de compra, o operador selecionar um produto para ser dado como brinde ou troco com pontos.
    /// </summary>
    public SingleResponse<ResumoTransacaoFidelidade> ResgatarProduto(int codPedido, int codCampanhaContato, int codProdutoDetalhe, int codColaborador, int codigoUsuario)
    {
        SingleResponse<ResumoTransacaoFidelidade> response = null;

        // The derived summary type carries ItensSemEstoque back to the caller through the Model.
        var resumoTransacao = new ResumoTransacaoFidelidadeConsumer();

        try
        {
            // Redemption needs an open order: reprocessing is not allowed here, so a closed order
            // fails.
            var pedidoApto = SelecionarPedidoApto(codPedido, false);

            if (!pedidoApto.Success)
                throw new ResponseException(pedidoApto);

            if (!pedidoApto.Model.Apto)
                throw new ResponseException(pedidoApto.Model.Motivo);

            var pedido = pedidoApto.Model.Pedido;

            // Participations of any active campaign type are accepted here. ResgatarCashback, by
            // contrast, accepts only cashback participations.
            var campanhaContato = Db.CAMPANHACONTATO
               .FirstOrDefault(w => w.CODIGO == codCampanhaContato &&
                                    w.DATADELETE == null &&
                                    w.CAMPANHA.DATADELETE == null &&
                                    w.CAMPANHA.STATUS == TextosFidelidade.CampanhaAtiva);
            if (campanhaContato is null)
                throw new ResponseException("Campanha não localizada.");

            // When pedido.NUMERO is 0, the collaborator is passed to AdicionarItemPedido as null.
            var inserindoBrinde = pedido.NUMERO == 0;
            var quantidadeItem = 1m;
            var itensPedido = new List<ITENSPEDIDO>();

            var produtoDetalhe = Db.PRODUTODETALHE.Find(codProdutoDetalhe);

            // The redeemed product goes in as one unit priced at 0.01 with CODIGOPEDIDOORIGEM 1.
            // The participation is passed to AdicionarItemPedido along with it.
            var itemPedido = new ITENSPEDIDO
            {
                PRODUTODETALHE = produtoDetalhe,
                QUANTIDADE = quantidadeItem,
                VALORUNITARIO = 0.01M,
                CODIGOPEDIDOORIGEM = 1
            };

            itensPedido.Add(itemPedido);

            // PedidoService is built with a null logger and this service's Db, so both services
            // work on the same context.
            var pedidoService = new PedidoService(null, Db);

            resumoTransacao.ItensSemEstoque = pedidoService.AdicionarItemPedido(itensPedido, quantidadeItem, codPedido, inserindoBrinde ? null : codColaborador, (clsParametros.AgruparItens == "S"), codigoUsuario, null, true, false, campanhaContato)
                                                           .Model;

            // Any item reported without stock makes the call fail with "Estoque insuficiente.",
            // while the list is still returned in the Model.
            if (resumoTransacao.ItensSemEstoque.Count > 0)
            {
                response = new SingleResponse<ResumoTransacaoFidelidade>(false, "Estoque insuficiente.") { Model = resumoTransacao };

                return response;
            }

            resumoTransacao.Sucesso = true;
            // TotalResgatado reports the campaign's PONTUACAOTROCA. SaldoFinal reports the
            // participation's SALDOATUAL as it stands after AdicionarItemPedido returns, converted
            // with ToInt32.
            resumoTransacao.TotalResgatado = campanhaContato.CAMPANHA.PONTUACAOTROCA;
            resumoTransacao.SaldoFinal = campanhaContato.SALDOATUAL.ToInt32();
            response = new SingleResponse<ResumoTransacaoFidelidade>(true, "Transação realizada com sucesso.") { Model = resumoTransacao };
        }
        catch (ResponseException re)
        {
            response = new SingleResponse<ResumoTransacaoFidelidade>(false, re.Message);
        }
        catch (Exception e)
        {
            response = new SingleResponse<ResumoTransacaoFidelidade>(false, e.Message);
        }

        return response;
    }

    /// <summary>
    /// Método usado quando na adiçãode pagamento ao pedido de compra, o operador selecionar Cashback com pontos na campanha.
    /// </summary>
    public SingleResponse<ResumoTransacaoFidelidade> ResgatarCashback(int codigoPedido, int codigoCampanhaContato, decimal valorDebito)
    {
        SingleResponse<ResumoTransacaoFidelidade> response = null;

        ResumoTransacaoFidelidade resumoTransacao = null;

        string mensagem = null;

        try
        {
            var pedidoApto = SelecionarPedidoApto(codigoPedido, false);

            if (!pedidoApto.Success)
                throw new ResponseException(pedidoApto);

            if (!pedidoApto.Model.Apto)
                throw new ResponseException(pedidoApto.Model.Motivo);

            // Only participations of active cashback campaigns qualify.
            var selecionarCampanhaResponse = SelecionarCampanhaContatoValida(codigoCampanhaContato, TiposCampanhaFidelidade.Cashback);

            if (!(selecionarCampanhaResponse.Success))
                throw new ResponseException(selecionarCampanhaResponse);

            var campanhaContato = selecionarCampanhaResponse.Model;

            // Uses the same ledger-chain check as crediting: the newest row's SALDOAFINAL must
            // match SALDOATUAL.
            decimal saldoAnterior = 0;

            var extrato = Db.CAMPANHAEXTRATO
                .Where(w => w.CODIGOCAMPANHACONTATO == campanhaContato.CODIGO && w.DATADELETE == null)
                .OrderBy(o => o.CODIGO)
                .ToList();

            if (extrato.Count > 0)
            {
                saldoAnterior = extrato.LastOrDefault().SALDOAFINAL;

                if (saldoAnterior != campanhaContato.SALDOATUAL)
                {
                    mensagem = campanhaContato.CAMPANHA.NOME + "\r\n" + FidelidadeServiceRes.SaldoInconsistente;
                    throw new ResponseException(mensagem);
                }
            }

            // The balance may reach zero but not go below it. SALDOATUAL 10.00 with a debit of
            // 12.50 gives -2.50 and is refused, while a debit of 10.00 is accepted.
            if ((campanhaContato.SALDOATUAL - valorDebito) < 0)
            {
                mensagem = campanhaContato.CAMPANHA.NOME + "\r\n" + FidelidadeServiceRes.NaoPermitidoSaldoNegativo;
                throw new ResponseException(mensagem);
            }

            // Debit rows point at the order through CODIGOPEDIDO rather than at an item. Example:
            // a balance of 10.00 and a debit of 4.00 give SALDOAFINAL 6.00.
            var pe = new CAMPANHAEXTRATO
            {
                CODIGOCAMPANHACONTATO = campanhaContato.CODIGO,
                CODIGOPEDIDO = codigoPedido,
                SALDOANTERIOR = saldoAnterior,
                VALORCREDITO = null,
                VALORDEBITO = valorDebito,
            };

            pe.SALDOAFINAL = pe.SALDOANTERIOR - (pe.VALORDEBITO ?? 0);

            pe.DATAINSERT = DateTime.Now;

            pe.OBSERVACAO = String.Format(FidelidadeServiceRes.UtilizouCashback, (pe.VALORDEBITO ?? 0).ToString("n2"), codigoPedido);

            Db.CAMPANHAEXTRATO.Add(pe);

            campanhaContato.SALDOATUAL = pe.SALDOAFINAL;
            campanhaContato.DATAUPDATE = DateTime.Now;

            // Saved here, unlike in GerarPontos and GerarCashback, so the debit and the new
            // balance are stored before the response is built.
            Db.SaveChanges();

            resumoTransacao = new ResumoTransacaoFidelidade
            {
                Sucesso = true,
                TotalResgatado = valorDebito,
                SaldoFinal = pe.SALDOAFINAL
            };

            resumoTransacao.Campanha = ObterDadosCampanha(campanhaContato.CAMPANHA);

            response = new SingleResponse<ResumoTransacaoFidelidade>(true, PadraoRes.OperacaoRealizadaSucesso) { Model = resumoTransacao };
        }
        catch (ResponseException re)
        {
            response = new SingleResponse<ResumoTransacaoFidelidade>(false, re.Message);
        }
        catch (Exception e)
        {
            // Unexpected errors are prefixed with the participation code passed in.
            mensagem = codigoCampanhaContato.ToString() + "\r\n" + e.Message;
            response = new SingleResponse<ResumoTransacaoFidelidade>(false, mensagem);
        }

        return response;
    }

    /// <summary>
    /// Método usado na exibição da tela de pontuação no painel do cliente, para verificar se o cliente tem saldo
    /// suficiente para resgatar brindes.
    /// </summary>
    public SingleResponse<bool> VerificarPontosParaResgate(int codigoContato)
    {
        SingleResponse<bool> response = null;

        var contemPontosParaResgate = false;

        try
        {
            // Read with AsNoTracking because nothing is changed. Cashback participations are
            // excluded by an exact TIPO comparison.
            var campanhasContato = Db.CAMPANHACONTATO.AsNoTracking()
                .Where(w => w.DATADELETE == null &&
                            w.CODIGOCONTATO == codigoContato &&
                            w.CAMPANHA.DATADELETE == null &&
                            w.CAMPANHA.STATUS == TextosFidelidade.CampanhaAtiva &&
                            w.CAMPANHA.TIPO != TextosFidelidade.TipoCampanhaCashback)
                .ToList();

            var possuiPontosParaResgate = 0;

            // The result is true when any participation's balance reaches its campaign's
            // PONTUACAOTROCA. For example, a balance of 100 counts against an exchange value of
            // 100, while 99 does not.
            foreach (var campanhaContato in campanhasContato)
            {
                if (campanhaContato.SALDOATUAL >= campanhaContato.CAMPANHA.PONTUACAOTROCA)
                    possuiPontosParaResgate++;
            }

            contemPontosParaResgate = possuiPontosParaResgate > 0;

            response = new SingleResponse<bool>()
            {
                Model = contemPontosParaResgate
            };
        }
        catch (Exception e)
        {
            response = new SingleResponse<bool>(e, FidelidadeServiceRes.OcorreuErroVerificarCampanha);
        }

        return response;
    }

    /// <summary>
    /// Monta e retorna os dados completos da campanha.
    /// </summary>
    public DadosCampanha ObterDadosCampanha(CAMPANHA modelo)
    {
        var response = new DadosCampanha()
        {
            Nome = modelo.NOME,
            Tipo = modelo.TIPO,
            MoedaPlural = modelo.MOEDAPLURAL,
            MoedaSingular = modelo.MOEDASINGULAR
        };

        return response;
    }

    /// <summary>
    /// Lists ledger rows inserted between inicio and termino, both inclusive, whose campaign TIPO
    /// passes the type filter, ordered by CODIGO. Deleted ledger rows are included, and rows of
    /// deleted campaigns appear only when ocultarCampanhasExcluidas is false. termino is compared
    /// with its time part, so a termino at 00:00 leaves out that day's later rows.
    /// </summary>
    public ListResponse<CAMPANHAEXTRATO> SelecionarExtratoCampanha(DateTime inicio, DateTime termino, TiposCampanhaFidelidade tipo, bool ocultarCampanhasExcluidas)
    {
        ListResponse<CAMPANHAEXTRATO> response = null;

        var tipos = FidelidadeFacade.RetornarFiltroTipos(tipo);

        try
        {
            if (ocultarCampanhasExcluidas)
            {
                response = new ListResponse<CAMPANHAEXTRATO>(Db.CAMPANHAEXTRATO
                    .Where(r => r.DATAINSERT >= inicio && r.DATAINSERT <= termino && tipos.Contains(r.CAMPANHACONTATO.CAMPANHA.TIPO) && r.CAMPANHACONTATO.CAMPANHA.DATADELETE == null)
                    .OrderBy(r => r.CODIGO)
                    .ToList());
            }
            else
            {
                response = new ListResponse<CAMPANHAEXTRATO>(Db.CAMPANHAEXTRATO
                    .Where(r => r.DATAINSERT >= inicio && r.DATAINSERT <= termino && tipos.Contains(r.CAMPANHACONTATO.CAMPANHA.TIPO))
                    .OrderBy(r => r.CODIGO)
                    .ToList());
            }
        }
        catch (Exception e)
        {
            response = new ListResponse<CAMPANHAEXTRATO>(e, FidelidadeServiceRes.ErroSelecionarExtratoCampanha);
        }

        return response;
    }

    /// <summary>
    /// Consulta o extrato do cliente específico na campanha a partir da data informada.
    /// </summary> 
    public ListResponse<ExtratoFidelidadeViewModel> RetornarExtratoCliente(long codigoCliente, long codigoCampanha, DateTime dataInicio)
    {
        ListResponse<ExtratoFidelidadeViewModel> response = null;

        var extratoModelo = new List<ExtratoFidelidadeViewModel>();

        try
        {
            // The participation is looked up without a DATADELETE filter, so a deleted
            // participation's history is still returned. When no participation exists, the result
            // is an empty list rather than an error.
            var campanhaContato = Db.CAMPANHACONTATO.Where(r => r.CODIGOCONTATO == codigoCliente && r.CODIGOCAMPANHA == codigoCampanha).FirstOrDefault();

            if (campanhaContato is null)
            {
                response = new ListResponse<ExtratoFidelidadeViewModel>(extratoModelo);
            }
            else
            {
                // dataInicio.Date drops the time, so every row of the start day is included.
                // Deleted rows are kept and show their DataDelete.
                extratoModelo = campanhaContato.CAMPANHAEXTRATO
                    .Where(r => r.DATAINSERT >= dataInicio.Date)
                    .Select(s => new ExtratoFidelidadeViewModel
                    {
                        Codigo = s.CODIGO,
                        CodigoItemPedido = s.CODIGOITEMPEDIDO,
                        SaldoAnterior = s.SALDOANTERIOR,
                        SaldoFinal = s.SALDOAFINAL,
                        ValorCredito = s.VALORCREDITO,
                        ValorDebito = s.VALORDEBITO,
                        Observacao = s.OBSERVACAO,
                        DataInsert = s.DATAINSERT,
                        DataDelete = s.DATADELETE,
                    })
                    .OrderBy(r => r.Codigo)
                    .ToList();

                response = new ListResponse<ExtratoFidelidadeViewModel>(extratoModelo);
            }
        }
        catch (Exception e)
        {
            response = new ListResponse<ExtratoFidelidadeViewModel>(e);
        }

        return response;
    }
    #endregion
}
