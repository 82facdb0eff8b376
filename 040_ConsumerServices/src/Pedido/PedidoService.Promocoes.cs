/*
 * Applies promotions to order items. The lookup method builds a query for the newest active
 * promotion that links to the product detail, has a schedule entry for the current weekday and
 * minute, and is enabled for the channel the item came from. The apply method first checks that
 * the item and product qualify at all, and uses that lookup only when no promotion link is passed
 * in. It then applies a percentage discount, a fixed price, or a free item every N units, and
 * saves the item. Errors come back as an ExecutionResponse, and exceptions are caught rather than
 * thrown.
 */
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Promocoes.PromocaoModels;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using ITENSPEDIDO = CALVONO.Consumer.Data.Entities.ITENSPEDIDO;

namespace Consumer.Services.Pedido
{
    public partial class PedidoService : ServiceContext
    {
        /// <summary>
        /// Returns the promotion link for the product detail, or null when no promotion matches.
        /// Every schedule condition is inclusive at both ends, so a window of 14:00–14:37 still
        /// matches at 14:37:52.
        /// </summary>
        private PROMOCAOPRODUTODETALHE RetornaPromocaoAtivaItemPedido(PRODUTODETALHE produtoDetalhe, int origemItem)
        {
            var diaSemana = (int)DateTime.Now.DayOfWeek;
            var dataHoraAtual = DateTime.Now;
            // Seconds are dropped, so the comparison is against hour and minute only: 14:37:52
            // becomes 14:37:00.
            var hora = new DateTime(dataHoraAtual.Year, dataHoraAtual.Month, dataHoraAtual.Day, dataHoraAtual.Hour, dataHoraAtual.Minute, 0).TimeOfDay;
            Expression<Func<PROMOCAO, bool>> filtro = p => p.STATUS == "Ativa"
                                                            && p.DATADELETE == null
                                                            && p.PROMOCAOPRODUTODETALHE.Any(pd => pd.CODIGOPRODUTODETALHE == produtoDetalhe.CODIGO
                                                                                                  && pd.DATADELETE == null)
                                                            && p.PROMOCAOAGENDA.Any(pa => pa.DIASEMANA == diaSemana
                                                                                         && pa.HORAINICIO <= hora
                                                                                         && pa.HORAFIM >= hora
                                                                                         && pa.DATADELETE == null);

            // Origins 5 and 6 share one flag. Any origin not listed here adds no channel
            // condition, so a promotion enabled for any channel can match.
            switch (origemItem)
            {
                // Venda manual no desktop
                case 1:
                    filtro = filtro.And(p => p.DESKTOP == true);
                    break;

                case 2:
                    filtro = filtro.And(p => p.COMANDAMOBILE == true);
                    break;

                case 3:
                    filtro = filtro.And(p => p.CARDAPIODIGITAL == true);
                    break;

                case 5:
                case 6:
                    filtro = filtro.And(p => p.MELDANIA == true);
                    break;
            }

            // When several promotions qualify, the one with the latest DATAINSERT wins.
            var produtoPromocao = Db.PROMOCAO.Where(filtro).OrderByDescending(p => p.DATAINSERT).FirstOrDefault();

            if (produtoPromocao == null)
            {
                return null;
            }
            // This returns the first non-deleted link for the product, matching the filter above.
            var promocaoprodutodetalhe = produtoPromocao.PROMOCAOPRODUTODETALHE.FirstOrDefault(pd => pd.CODIGOPRODUTODETALHE == produtoDetalhe.CODIGO && pd.DATADELETE == null);

            return promocaoprodutodetalhe;

        }

        /// <summary>
        /// Changes novoItem in place and saves it only when a promotion is actually applied.
        /// Returns false with a resource message when the item is not eligible or no promotion is
        /// scheduled, and true otherwise.
        /// </summary>
        private ExecutionResponse VerificarAplicarPromocaoItemPedido(int codigoPedido, ITENSPEDIDO novoItem, PRODUTODETALHE produtoDetalhe, PROMOCAOPRODUTODETALHE promocaoProdutoDetahe = null)
        {
            ExecutionResponse resultado = null;
            var possuiPromocao = false;
            string mensagem = null;

            try
            {
                // Reads the current weekday and minute the same way as the lookup method, so an
                // item added here is checked against the same window.
                var diaSemana = (int)DateTime.Now.DayOfWeek;
                var dataHoraAtual = DateTime.Now;
                var hora = new DateTime(dataHoraAtual.Year, dataHoraAtual.Month, dataHoraAtual.Day, dataHoraAtual.Hour, dataHoraAtual.Minute, 0).TimeOfDay;

                //possui promocao?
                if (novoItem.QUANTIDADE > 0 &&
                    novoItem.VALORUNITARIO > 0 &&
                    novoItem.CODIGOITEMPEDIDOTIPO != (int)PedidoItemTipos.ProdutoTamanhoPersonalizado &&
                    novoItem.CODIGOITEMPEDIDOTIPO != (int)PedidoItemTipos.Combo &&
                    (produtoDetalhe.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.ProdutoComum
                    || produtoDetalhe.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Gratis)
                    && Db.PROMOCAOPRODUTODETALHE.Any(r => r.CODIGOPRODUTODETALHE == produtoDetalhe.CODIGO && r.DATADELETE == null && r.PROMOCAO.STATUS == "Ativa" && r.PROMOCAO.DATADELETE == null))
                {
                    // Eligibility needs positive quantity and price, an item type other than
                    // custom size or combo, a common or free product, and an active, non-deleted
                    // promotion link. Schedule and channel are checked later, by the lookup.
                    possuiPromocao = true;
                }
                else
                {
                    // Returned when any one of the eligibility conditions fails.
                    resultado = new ExecutionResponse(false, PedidoServiceRes.PromocaoNaoAplicavelParaEsteItem);
                    return resultado;
                }
                // precisa de promocao?
                if (promocaoProdutoDetahe is null)
                    promocaoProdutoDetahe = RetornaPromocaoAtivaItemPedido(produtoDetalhe, novoItem.CODIGOPEDIDOORIGEM);

                //existe promocao?
                if (promocaoProdutoDetahe == null)
                {
                    // The product has an active promotion, but none is scheduled right now for
                    // this item's channel.
                    resultado = new ExecutionResponse(false, PedidoServiceRes.ProdutoNaoPossuiPromocaoVinculada);
                    return resultado;
                }


                // The schedule entry for the current time is used only by the free-item branch, to
                // count earlier items in the same window.
                var promoAgenda = promocaoProdutoDetahe.PROMOCAO.PROMOCAOAGENDA.FirstOrDefault(pa => pa.DIASEMANA == diaSemana && pa.HORAINICIO <= hora && pa.HORAFIM >= hora);

                // TIPO holds the enum's description text, not its numeric value.
                var tipoPromocao = EnumExtensions.FromDescription<TiposPromocao>(promocaoProdutoDetahe.TIPO);

                if (tipoPromocao == TiposPromocao.Desconto && novoItem.QUANTIDADE > 0 && novoItem.VALORUNITARIO > 0 && promocaoProdutoDetahe.VALORQTDPROMOCIONAL > 0)
                {
                    // VALORQTDPROMOCIONAL is a percentage here. For example, 9.99 at 33 gives 9.99
                    // − 3.2967 = 6.6933, which is rounded to 6.69.
                    novoItem.VALORUNITARIO -= novoItem.VALORUNITARIO * promocaoProdutoDetahe.VALORQTDPROMOCIONAL / 100;
                    novoItem.VALORUNITARIO = Math.Round(novoItem.VALORUNITARIO ?? 0, 2, MidpointRounding.AwayFromZero);
                    // A discount of 100% or more would make the price zero or negative, so the
                    // price never drops below 0.01.
                    if (novoItem.VALORUNITARIO <= 0) { novoItem.VALORUNITARIO = 0.01M; }
                    novoItem.NOMEPRODUTO += " (promo)";
                    novoItem.PROMOCAO.Add(promocaoProdutoDetahe.PROMOCAO);
                    // The item is marked modified and saved right away, so the new price, the name
                    // suffix and the promotion link are stored before the method returns.
                    Db.Entry(novoItem).State = EntityState.Modified;
                    Db.SaveChanges();
                    mensagem = PedidoServiceRes.DescontoAplicadoComSucesso;
                }
                else if (tipoPromocao == TiposPromocao.Valor && novoItem.QUANTIDADE > 0 && novoItem.VALORUNITARIO > 0 && promocaoProdutoDetahe.VALORQTDPROMOCIONAL > 0)
                {
                    // In this branch the price is set to VALORQTDPROMOCIONAL, and the name
                    // suffix and the promotion link are applied.
                    novoItem.VALORUNITARIO = promocaoProdutoDetahe.VALORQTDPROMOCIONAL;
                    if (novoItem.VALORUNITARIO <= 0) { novoItem.VALORUNITARIO = 0.01M; }
                    novoItem.NOMEPRODUTO += " (promo)";
                    novoItem.PROMOCAO.Add(promocaoProdutoDetahe.PROMOCAO);
                    Db.Entry(novoItem).State = EntityState.Modified;
                    Db.SaveChanges();
                    mensagem = PedidoServiceRes.DescontoAplicadoComSucesso;
                }
                else if (tipoPromocao == TiposPromocao.ItemGratis && novoItem.QUANTIDADE > 0 && novoItem.VALORUNITARIO > 0)
                {
                    // A child of an ADICIONAL parent whose quantity is zero uses the fractional
                    // query, keyed by size, promotion and quantity. Every other item counts
                    // earlier items of the same product detail in the order.
                    IEnumerable<ITENSPEDIDO> itensAnteriores = new List<ITENSPEDIDO>();
                    if (novoItem.ITEMPEDIDOPAI?.CODIGOITEMPEDIDOTIPO == (int)ITENSPEDIDOTIPO.ADICIONAL
                        && novoItem.ITEMPEDIDOPAI?.QUANTIDADE == 0)
                    {
                        itensAnteriores = Db.ITENSPEDIDO.ListarItensAnterioresParaPromocaoItemGratisFracionado(
                            codigoPedido,
                            novoItem.CODIGO,
                            novoItem.PRODUTODETALHE.CODIGOPRODUTOTAMANHO,
                            promocaoProdutoDetahe.CODIGOPROMOCAO,
                            promocaoProdutoDetahe.VALORQTDPROMOCIONAL
                        );
                    }
                    else
                    {
                        itensAnteriores = Db.ITENSPEDIDO.ListarItensAnterioresParaPromocaoItemGratis(
                            codigoPedido,
                            promocaoProdutoDetahe.CODIGOPRODUTODETALHE
                        );
                    }

                    // Only the weekday and time of day are compared, not the date. Items with no
                    // registration time count as DateTime.MinValue at midnight.
                    var itensAnterioresAgenda = itensAnteriores.Count(ip =>
                        (int)ip.DATAHORACADASTRO.GetValueOrDefault().DayOfWeek == diaSemana
                        && ip.DATAHORACADASTRO.GetValueOrDefault().TimeOfDay <= promoAgenda.HORAFIM
                        && ip.DATAHORACADASTRO.GetValueOrDefault().TimeOfDay >= promoAgenda.HORAINICIO);

                    // In this branch VALORQTDPROMOCIONAL is the N in "every N items".
                    var produtosPromocao = Helper.ToInt32(promocaoProdutoDetahe.VALORQTDPROMOCIONAL);

                    // The new item is free when the count of earlier matching items is a positive
                    // multiple of N. With N = 3, a count of 3 or 6 makes it free, while 0 or 4
                    // does not, so the first item never is.
                    if (itensAnterioresAgenda > 0 && itensAnterioresAgenda % produtosPromocao == 0)
                    {
                        // A free item is priced at 0.01, not zero.
                        novoItem.VALORUNITARIO = 0.01M;
                        novoItem.NOMEPRODUTO += " (promo)";
                        novoItem.PROMOCAO.Add(promocaoProdutoDetahe.PROMOCAO);
                        Db.Entry(novoItem).State = EntityState.Modified;
                        Db.SaveChanges();
                        mensagem = PedidoServiceRes.ItemGratisAdicionadoComSucesso;
                    }
                }

                // The response is still a success when no branch changed the item, for example
                // when the free-item count is not reached or the promotional value is not
                // positive.
                if (mensagem == null)
                    mensagem = PedidoServiceRes.VerificacaoRealizadaComSucesso;

                resultado = new ExecutionResponse(true, mensagem);
            }
            catch (Exception ex)
            {
                // Any exception, including one from SaveChanges, becomes a failure response
                // carrying that exception.
                resultado = new ExecutionResponse(ex);
            }

            return resultado;
        }

    }
}
