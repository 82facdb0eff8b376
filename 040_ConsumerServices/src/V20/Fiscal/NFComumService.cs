/*
 * Answers fiscal-emission questions about an order through the Options.Unit repositories. One
 * method checks whether an order already has an NFC-e or NF-e in a fixed set of situations.
 * Another builds parent/child groups of order items and marks which ones emit an invoice. A third
 * uses those groups to set a minimum order total of 0.01 per counted item, and a last one counts
 * closed orders still without a note. Each public method catches exceptions, logs them through
 * Logger when it is set, and returns a response object instead of throwing.
 */
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using Consumer.Common;
using Consumer.Common.Db;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.ServiceAbstractions.Services.Fiscal;
using Consumer.ServiceAbstractions.Services.Fiscal.NFComumModels;
using Consumer.Services.Infra;
using Consumer.Utils.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.V20.Fiscal
{
    public class NFComumService : ServiceUnit, INFComumService
    {
        public SingleResponse<bool> VerificarEmissaoNotaValida(int codPedido)
        {
            // The same code list is matched against the NFC-e SITUACAONFCE and the NF-e
            // CODIGOSITUACAO; the list holds nullable shorts, so a record with a null situation
            // never matches.
            var situacoesbaixapedido = new List<short?>() { 1, 2, 999, 1000 };

            SingleResponse<bool> response;//retorno final
            try
            {
                // NFC-e records are checked first, so an order with matches of both kinds gets the
                // NFC-e message.
                var nfces = Options.Unit.Nfce.ListarPedido(codPedido);
                int qntd = nfces.Where(r => situacoesbaixapedido.Contains(r.SITUACAONFCE)).Count();
                if (qntd > 0)
                {
                    response = new SingleResponse<bool>()
                    {
                        Message = string.Format(Resources.Services.PedidoServiceRes.PedidoPossuiNFCeEmitida, codPedido),
                        Model = true
                    };
                    return response;
                }

                var nfes = Options.Unit.Nfe.ListarPedido(codPedido);
                qntd = nfes.Where(r => situacoesbaixapedido.Contains(r.CODIGOSITUACAO)).Count();
                if (qntd > 0)
                {
                    response = new SingleResponse<bool>()
                    {
                        Message = string.Format(Resources.Services.PedidoServiceRes.PedidoPossuiNFeEmitida, codPedido),
                        Model = true
                    };
                    return response;
                }

                // Reached only when neither list had a matching situation, so Model is false.
                response = new SingleResponse<bool>()
                {
                    Message = string.Format(Resources.Services.PedidoServiceRes.PedidoNaoPossuiNotaFiscalValida, codPedido),
                    Model = false
                };
                return response;

            }
            catch (Exception ex)
            {
                // Failures are logged and returned as a response built from false and an error
                // message; nothing is rethrown to the caller.
                Logger?.WriteException(ex, memberName: nameof(VerificarEmissaoNotaValida));
                response = new SingleResponse<bool>(false, string.Format(Resources.Services.PedidoServiceRes.ErroNaVerificacaoSituacaoPedido, codPedido));
            }

            return response;
        }


        /// <summary>
        /// Builds one group per top-level item of the order, holding the item and the children that
        /// go with it. Both SelecionarGrupamentoItens and ValidarPagamentoEmissao rely on this
        /// grouping.
        /// </summary>
        private IEnumerable<GrupoItemPedidoViewModel> SelecionarGrupamentoItensInternal(int codPedido)
        {
            List<GrupoItemPedidoViewModel> result = new List<GrupoItemPedidoViewModel>();

            GrupoItemPedidoViewModel grupo;
            ElementoItemPedidoViewModel pai = null;
            List<ElementoItemPedidoViewModel> filhos = null;

            var param = new EFSelectParam<ITENSPEDIDO>();
            param.SelectOptions.TrackEntity = false;
            // Only top-level items are read here: no parent, not deleted, with a product detail,
            // and whose product type is not Complemento. Ordering by CODIGO keeps the groups in
            // item order.
            param.Filter = r => r.CODIGOPEDIDO == codPedido && r.CODIGOPAI == null && r.DATADELETE == null &&
                r.CODIGOPRODUTODETALHE != null && r.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO != (int)CALVONO.Common.ProdutoTipos.Complemento;
            param.Order = r => r.OrderBy(s => s.CODIGO);

            foreach (var item in Options.Unit.PedidoItem.Select(param))
            {
                // Defaults for an item that matches none of the branches below: it emits nothing
                // itself, but its children are still collected.
                pai = new ElementoItemPedidoViewModel()
                {
                    CodigoItemPedido = item.CODIGO,
                    ConsideraFilhos = true, //= considarar os filhos junto com o pai
                    EmiteNotaFiscal = false
                };

                // The branch order matters. An item with CODIGOPRODUTO wins over any item type and
                // drops its children. Produto and ProdutoTamanho items emit and keep their
                // children. Servico items emit but drop their children.
                if (item.CODIGOPRODUTO.HasValue)
                {
                    pai.ConsideraFilhos = false;
                    pai.EmiteNotaFiscal = true;
                }
                else if (item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.PedidoItemTipos.Produto)
                {
                    pai.EmiteNotaFiscal = true;
                }
                else if (item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.PedidoItemTipos.ProdutoTamanho)
                {
                    pai.EmiteNotaFiscal = true;
                }
                else if (item.CODIGOITEMPEDIDOTIPO == (int)CALVONO.Common.PedidoItemTipos.Servico)
                {
                    pai.ConsideraFilhos = false;
                    pai.EmiteNotaFiscal = true;
                }

                /* Havendo emissão de nota para pai */
                if (pai.EmiteNotaFiscal)
                {
                    /* Caso a quantidade seja zero ou o item possua valor total zero,
                     * nota não será emitida
                     * */
                    if (item.QUANTIDADE == 0 || item.ValorTotalComComplementos == 0)
                    {
                        // Only the parent's own emission is cancelled here. ConsideraFilhos is
                        // left as it was, so its children are still added and still marked as
                        // emitting.
                        pai.EmiteNotaFiscal = false;
                    }
                }

                filhos = new List<ElementoItemPedidoViewModel>();
                if (pai.ConsideraFilhos)
                {
                    // Every child returned for this parent is marked as emitting, and no zero
                    // quantity or zero value check is applied to children.
                    foreach (var itemFilho in Options.Unit.PedidoItem.SelecionarItensNaoComplementoInterno(item.CODIGO))
                    {
                        var filho = new ElementoItemPedidoViewModel()
                        {
                            CodigoItemPedido = itemFilho.CODIGO,
                            EmiteNotaFiscal = true,
                            ConsideraFilhos = false
                        };
                        filhos.Add(filho);
                    }
                }

                // A group is added for every top-level item, even one that emits nothing and has
                // no children.
                grupo = new GrupoItemPedidoViewModel(pai, filhos);
                result.Add(grupo);
            }//endforeach

            return result;
        }

        public ListResponse<GrupoItemPedidoViewModel> SelecionarGrupamentoItens(int codPedido)
        {
            try
            {
                var result = new ListResponse<GrupoItemPedidoViewModel>(
                    SelecionarGrupamentoItensInternal(codPedido)
                );

                return result;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex, memberName: nameof(SelecionarGrupamentoItens));
                // On error the caller gets a failure response with a fixed message instead of a
                // partial list.
                return new ListResponse<GrupoItemPedidoViewModel>(false, "Ocorreu um erro ao selecionar o agrupamento de itens");
            }
        }

        public SingleResponse<bool?> ValidarPagamentoEmissao(int codPedido)
        {
            try
            {
                var itensagrupados = SelecionarGrupamentoItensInternal(codPedido);
                // Counts the items that need at least 0.01 each. A parent counts only if it emits,
                // while each child always counts. For example, a group with an emitting parent and
                // 3 children plus a group with a non-emitting parent and no children gives 4, so
                // the minimum is 0.04.
                int vlrtotalcalc = 0;
                foreach (var itemaagrupamento in itensagrupados)
                {
                    //item principal
                    if (itemaagrupamento.Elemento.EmiteNotaFiscal)
                        vlrtotalcalc++; //adiciona +1 para o principal

                    //itens filhos muitos filhos (pode ter complementos)
                    vlrtotalcalc += itemaagrupamento.Filhos.Count(); //adiciona +1 a cada item filho
                }

                //cada item validado tem valor de 0,01
                decimal vlrtotalcalcmin = vlrtotalcalc * (decimal)0.01;

                // A missing order throws DBKeyNotFoundException, which falls to the general catch
                // rather than the rule catch.
                var entity = Options.Unit.Pedido.Find(codPedido);
                if (entity == null)
                    throw new DBKeyNotFoundException(codPedido);

                // A total equal to the minimum passes; only a strictly lower total is rejected.
                if (entity.VALORTOTAL < vlrtotalcalcmin)
                {
                    string msg = $"Para realizar a emissão fiscal, o valor mínimo por item deve ser de R$ 0,01, respeitando o valor total mínimo de {vlrtotalcalcmin:n2} para o pedido.";
                    throw new RuleValidationException(msg);
                }
                else
                {
                    //retorno se foi possível ou não emitir a nota
                    var response = new SingleResponse<bool?>(true);
                    return response;
                }

            }
            catch (RuleValidationException ex)
            {
                // A rule failure is logged as an alert rather than an exception. It returns a
                // response built from true, the message and false, unlike the two-argument failure
                // response in the general catch.
                Logger?.WriteAlert(ex.Message, memberName: nameof(ValidarPagamentoEmissao));
                return new SingleResponse<bool?>(true, ex.Message, false);
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex, memberName: nameof(ValidarPagamentoEmissao));
                return new SingleResponse<bool?>(false, "Ocorreu um erro ao selecionar o agrupamento de itens");
            }
        }


        public SingleResponse<int?> PesquisarQtdeNotasEmitir()
        {
            /* Deve ser retornado apenas as Nfces e Nfes que forem possíveis de reemissão */
            var emitidas = 0;
            try
            {
                // When the fiscal configuration is inactive, the count is 0 and no query runs.
                var configfiscal = ConfiguracaoFlyweight.GetFiscalConfig();
                if (!configfiscal.Ativo)
                {
                    var response = new SingleResponse<int?>(emitidas);
                    return response;
                }

                // An order counts when it is closed, not deleted and has a positive total, and its
                // NOTAEMITIDA is null or 0.
                var paramGeral = new EFFilterParam<PEDIDOS>()
                {
                    Filter = r => r.DATAFECHAMENTO != null && r.DATADELETE == null && r.VALORTOTAL > 0 &&
                    (r.NOTAEMITIDA == null || r.NOTAEMITIDA == 0)
                };

                // When a start date is configured, orders closed before it are left out; an order
                // closed exactly on that date still counts.
                if (configfiscal.DataInicialUso != null)
                    paramGeral.Filter = paramGeral.Filter.And(r => r.DATAFECHAMENTO >= configfiscal.DataInicialUso.Value);


                emitidas = Options.Unit.Pedido.Count(paramGeral);
                var result = new SingleResponse<int?>(emitidas);
                return result;

            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex, memberName: nameof(PesquisarQtdeNotasEmitir));
                // The error response is built from the exception itself, not from the partial
                // count.
                return new SingleResponse<int?>(ex);
            }
        }


    }
}
