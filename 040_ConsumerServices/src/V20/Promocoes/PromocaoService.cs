/*
 * Answers promotion questions for the ordering flow: which promotion applies to one product
 * detail, which single promotion covers a whole set of fractional detail codes, and how many more
 * times a promotion may be applied to an order. The first two share a base filter built from the
 * database server's clock and the promotion's weekly agenda. The third reads the same clock to
 * count order items placed inside today's agenda window. Each method wraps its work the same way:
 * a ResponseException is logged and converted, and any other exception is logged and turned into
 * an empty response.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Promocoes;
using Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using CALVONO.Common.Extensions;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using Consumer.ServiceAbstractions.Services.Promocoes;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System;
using Consumer.Common.Db;

namespace Consumer.Services.V20.Promocoes
{
	public class PromocaoService : ServiceUnit, IPromocaoService
    {
        /// <summary>
        /// The server time is read once here, and the weekday and time of day are captured as
        /// constants in the returned predicate. DayOfWeek runs from Sunday 0 to Saturday 6, so on a
        /// Wednesday at 14:30 an agenda row with DIASEMANA 3 and window 11:00–15:00 matches. Both
        /// ends of the window are inclusive. A row whose HORAINICIO is later than its HORAFIM can
        /// never match.
        /// </summary>
        private Expression<Func<PROMOCAOPRODUTODETALHE, Boolean>> CriarExpressaoBase()
        {
            var dataHoraServidor = Options.Unit.Db.ObterDataHoraServidor();
            var diaSemana = (int)dataHoraServidor.DayOfWeek;
            var hora = dataHoraServidor.TimeOfDay;

            return r => r.DATADELETE == null
                && r.PROMOCAO.STATUS == "Ativa"
                && r.PROMOCAO.DATADELETE == null
                && r.PROMOCAO.PROMOCAOAGENDA.Any(pa =>
                    pa.DIASEMANA == diaSemana &&
                    pa.HORAINICIO <= hora &&
                    pa.HORAFIM >= hora &&
                    pa.DATADELETE == null);
        }

        #region ## VerificarPromocaoAtiva ##
        /// <summary>
        /// Returns the most recently inserted active promotion row for one product detail, limited
        /// to the sales channel of the item. The response carries null when nothing matches.
        /// </summary>
        public SingleResponse<PromocaoAtiva> VerificarPromocaoAtiva(int codProdutoDetalhe, PedidoOrigens origemItem)
        {
            SingleResponse<PromocaoAtiva> response;
            PromocaoAtiva promocaoAtiva = null;
            try
            {
                var expression = CriarExpressaoBase();

                var param = new EFSelectParam<PROMOCAOPRODUTODETALHE>
                {
                    Filter = r => r.CODIGOPRODUTODETALHE == codProdutoDetalhe
                };

                // Each origin narrows by its own channel flag on the promotion. Any origin without
                // a case adds no channel restriction.
                switch (origemItem)
                {
                    case PedidoOrigens.DESKTOP:
                    param.Filter = param.Filter.And(r => r.PROMOCAO.DESKTOP == true);
                    break;

                    case PedidoOrigens.MOBILE:
                    param.Filter = param.Filter.And(r => r.PROMOCAO.COMANDAMOBILE == true);
                    break;

                    case PedidoOrigens.AUTOATENDIMENTO:
                    param.Filter = param.Filter.And(r => r.PROMOCAO.CARDAPIODIGITAL == true);
                    break;

                    // Both delivery origins share the same promotion flag.
                    case PedidoOrigens.IFOOD:
                    case PedidoOrigens.OUTROS_DELIVERY_SERVICES:
                    param.Filter = param.Filter.And(r => r.PROMOCAO.MELDANIA == true);
                    break;
                }

                param.Filter = param.Filter.And(expression);
                // Sorting by the promotion's insert date descending makes FirstOrDefault pick the
                // newest promotion when several qualify.
                param.Order = r => r.OrderByDescending(s => s.PROMOCAO.DATAINSERT);

                var entity = Options.Unit.PromocaoProdutoDetalhe
                    .Select(param)
                    .FirstOrDefault();

                if (entity != null)
                {
                    promocaoAtiva = entity.Map();
                }

                response = new SingleResponse<PromocaoAtiva>(promocaoAtiva);
            }
            catch (ResponseException ex)
            {
                // A ResponseException already carries a response, which is logged and reshaped
                // into this method's result type.
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<PromocaoAtiva>();
            }
            catch (Exception e)
            {
                // Any other failure is logged and answered with a response built by the
                // parameterless constructor.
                Logger?.WriteException(e);
                response = new SingleResponse<PromocaoAtiva>();
            }
            return response;
        }
        #endregion

        #region ## VerificarPromocaoAtivaProdutoFracionado ##
        /// <summary>
        /// Finds one promotion that covers every detail code in the list at once, with matching
        /// promotional quantity and type, and returns it with those two values taken from the
        /// detail rows.
        /// </summary>
        public SingleResponse<PromocaoAtiva> VerificarPromocaoAtivaProdutoFracionado(IEnumerable<int> listaCodProdutoDetalhe)
        {
            SingleResponse<PromocaoAtiva> response;
            
            PromocaoAtiva promocaoAtiva = null;
            try
            {
                var expression = CriarExpressaoBase();

                var param = new EFSelectParam<PROMOCAOPRODUTODETALHE>
                {
                    Filter = r => listaCodProdutoDetalhe.Contains(r.CODIGOPRODUTODETALHE)
                };

                param.Filter = param.Filter.And(expression);

                var promocoestemporarias = Options.Unit.PromocaoProdutoDetalhe.Select(param);

                // Duplicate codes raise this count without adding matched rows, so a group needs
                // one row per list entry. An empty list gives 0, no rows are found and the payload
                // stays null.
                var qtdcodigos = listaCodProdutoDetalhe.Count();

                // Rows are grouped by promotion, promotional quantity and type. A group qualifies
                // only when its row count equals the list size. For example, three sizes need three
                // matching rows under the same promotion, value and type. Ties go to the highest
                // promotion code.
                var codigopromocao = promocoestemporarias
                    .GroupBy(r => new
                    {
                        r.CODIGOPROMOCAO,
                        r.VALORQTDPROMOCIONAL,
                        r.TIPO
                    })
                    .Select(r => new
                    {
                        Codigo = r.Key.CODIGOPROMOCAO,
                        ValorQtdPromocional = r.Key.VALORQTDPROMOCIONAL,
                        Tipo = r.Key.TIPO,
                        Qtd = r.Count()
                    })
                    .Where(r => r.Qtd == qtdcodigos)
                    .OrderByDescending(r => r.Codigo)
                    .FirstOrDefault();

                if (codigopromocao != null)
                {
                    // The promotion record is loaded by the winning group's code only after a
                    // group qualifies.
                    var promocao = Options.Unit.Promocao.Find(codigopromocao.Codigo, new EFSelectOptions<PROMOCAO>(false));
                    promocaoAtiva = promocao.Map();
                    // Quantity and type come from the detail rows, not from the promotion record.
                    promocaoAtiva.TipoPromo = codigopromocao.Tipo.FromDescription<TiposPromocao>();
                    promocaoAtiva.ValorQtdPromocional = codigopromocao.ValorQtdPromocional;
                }

                response = new SingleResponse<PromocaoAtiva>(promocaoAtiva);
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<PromocaoAtiva>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new SingleResponse<PromocaoAtiva>();
            }
            return response;
        }
        #endregion

        #region ## VerificarQtdPromocao ##
        /// <summary>
        /// Returns how many more times a promotion may still be applied to an order for one product
        /// detail: the qualifying amount (including the quantity being added) divided by the
        /// promotion's step, minus what is already linked to that promotion.
        /// </summary>
        public SingleResponse<Int32> VerificarQtdPromocao(Int32 codPedido, VerificarPromocaoAplicadaParam param)
        {
            SingleResponse<Int32> response;
            
            try
            {
                var dataHoraServidor = Options.Unit.Db.ObterDataHoraServidor();
                var diaSemana = (int)dataHoraServidor.DayOfWeek;

                // The agenda entry for today's weekday supplies the time window. With none, the
                // exception below is handled by one of the catch blocks.
                var promocaoAgenda = Options.Unit.PromocaoAgenda.SelecionarPorDia(param.Promocao.Codigo, diaSemana);
                if (promocaoAgenda == null) throw new DBKeyNotFoundException(diaSemana);

                // The window is today's server date plus the agenda start and end times, for
                // example today 11:00 to today 15:00.
                var iniciovalidadepromo = dataHoraServidor.Date.Add(promocaoAgenda.HORAINICIO);
                var terminovalidadepromo = dataHoraServidor.Date.Add(promocaoAgenda.HORAFIM);

                // Condition items are the order's live items for this detail that were registered
                // inside today's window.
                var itemPedidoParam = new EFSelectParam<ITENSPEDIDO>
                {
                    Filter = r => r.CODIGOPEDIDO == codPedido
                        && r.CODIGOPRODUTODETALHE == param.CodigoProdutoDetalhe
                        && r.DATAHORACADASTRO >= iniciovalidadepromo
                        && r.DATAHORACADASTRO <= terminovalidadepromo
                        && r.DATADELETE == null
                };
                // When asked, items attached to a wizard option answer are left out of the
                // condition count.
                if (param.IgnorarItensOpcaoResposta)
                {
                    itemPedidoParam.Filter = itemPedidoParam.Filter.And(r => r.ITEMPEDIDOWIZARDOPCAO == null);
                }

                // Already-promoted items are counted without the time window, as long as they are
                // linked to this promotion.
                var itemPedidoParamCorrente = new EFSelectParam<ITENSPEDIDO>
                {
                    Filter = r => r.CODIGOPEDIDO == codPedido
                        && r.CODIGOPRODUTODETALHE == param.CodigoProdutoDetalhe
                        && r.DATADELETE == null
                        && r.PROMOCAO.Any(s => s.CODIGO == param.Promocao.Codigo)
                };

                var itensPedido = Options.Unit.PedidoItem.Select(itemPedidoParam);
                var itensPedidoPromocao = Options.Unit.PedidoItem.Select(itemPedidoParamCorrente);

                decimal qtdCondicao = 0;
                decimal qtdPromocao = 0;

                // POR_QUANTIDADE sums quantities, treating null as 0. POR_ITEM counts rows. Any
                // other type leaves both totals at 0.
                if (param.TipoVerificacao == TiposVerificacao.POR_QUANTIDADE)
                {
                    qtdCondicao = itensPedido.Sum(r => r.QUANTIDADE ?? 0);
                    qtdPromocao = itensPedidoPromocao.Sum(r => r.QUANTIDADE ?? 0);
                }
                else if (param.TipoVerificacao == TiposVerificacao.POR_ITEM)
                {
                    qtdCondicao = itensPedido.Count();
                    qtdPromocao = itensPedidoPromocao.Count();
                }
                // Integer division floors the result. With 5 qualifying units, 1 being added, a
                // step of 3 and 1 already applied, this gives (6 / 3) − 1 = 1. If the step
                // converts to 0, the division throws and the generic catch returns an empty
                // response.
                response = new SingleResponse<Int32>(((Helper.ToInt32(qtdCondicao + param.Quantidade) / Helper.ToInt32(param.Promocao.ValorQtdPromocional)) - Helper.ToInt32(qtdPromocao)));
            }
            catch (ResponseException ex)
            {
                Logger?.WriteResponse(ex.Response);
                response = ex.Response.ToSingleResponse<Int32>();
            }
            catch (Exception e)
            {
                Logger?.WriteException(e);
                response = new SingleResponse<Int32>();
            }
            return response;
        }
        #endregion
    }
}
