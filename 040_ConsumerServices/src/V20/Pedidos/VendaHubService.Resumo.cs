/*
 * Builds read-only views of an order for display and printing. These are a sale summary with
 * totals, items and payments; a totals view with paid and remaining amounts; and a print summary
 * with customer, address, item tree and payment method. Each public method opens its own unit,
 * creates the services it needs from Factory on that unit, and checks every response with
 * ThrowWhenFalse before using its Model. It disconnects the unit in finally. Errors are logged and
 * returned as failed responses instead of thrown, and only SelecionarResumoVenda times itself and
 * registers the elapsed time with Execution.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using ItemPedidoModels = Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using PedidoModels = Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using VendaModels = Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;

namespace Consumer.Services.V20.Pedidos
{
    public partial class VendaHubService
    {
        #region Métodos públicos

        public SingleResponse<VendaModels.ResumoVendaModel> SelecionarResumoVenda(int codPedido)
        {
            SingleResponse<VendaModels.ResumoVendaModel> ret;
            // Created with its default settings; only a finalized order changes it, so every other
            // order uses whatever ApenasAtivos defaults to.
            ItemPedidoModels.SelecaoEstruturaParam param = new ItemPedidoModels.SelecaoEstruturaParam();
            IUnitOptions unit = null;
            // Started before the try, so the registered time includes opening the unit and any
            // calls that fail.
            Stopwatch swExec = Stopwatch.StartNew();
            try
            {
                VendaModels.ResumoVendaModel retModel = new VendaModels.ResumoVendaModel();

                unit = UnitUtils.Create(Logger, DbSettings);
                IPedidoService dbPedido = Factory.CriarPedidoService(unit);
                IItemPedidoService dbPedidoItem = Factory.CriarItemPedidoService(unit);
                IPagamentoService dbPagamento = Factory.CriarPagamentoService(unit);

                SingleResponse<PedidoModels.PedidoResumoModel> resPedido = dbPedido.SelecionarResumo(codPedido);
                resPedido.ThrowWhenFalse();
                PedidoModels.PedidoResumoModel pedido = resPedido.Model;

                // Totals come from SelecionarValores, separately from the summary read just
                // before. Both must succeed or the whole summary fails.
                SingleResponse<PedidoModels.ValolesVendaModel> resValores = dbPedido.SelecionarValores(codPedido);
                resValores.ThrowWhenFalse();
                retModel.Totais = resValores.Model;

                // Quando pedido finalizado faz a busca de todos os itens, não apenas dos ativos.
                if (pedido.SituacaoEnum == CALVONO.Common.PedidoSituacoes.Finalizado)
                    param.ApenasAtivos = false;

                // For a finalized order ApenasAtivos was set to false above, so inactive items are
                // listed as well.
                var resItens = dbPedidoItem.ListarItemVisaoEstrutura(codPedido, param);
                resItens.ThrowWhenFalse();
                retModel.Itens = resItens.Model.ToList();
                // Computed on the materialized list. An item counts as unpriced when its principal
                // line has no ValorTotal.
                bool existeItemSemPreco = retModel.Itens.Any(r => !r.Principal.Item.ValorTotal.HasValue);

                var resPagamentos = dbPagamento.SelecionarListaResumo(codPedido);
                resPagamentos.ThrowWhenFalse();
                retModel.Pagamentos = resPagamentos.Model.ToList();

                // Example: Calculado true with one unpriced item still gives true, and Calculado
                // false gives true even when every item is priced.
                retModel.PrecisaCalcular = existeItemSemPreco || !pedido.Calculado;

                ret = new SingleResponse<VendaModels.ResumoVendaModel>(retModel);
            }
            catch (ResponseException resEx)
            {
                // Unlike the payment check, this logs the ResponseException as an exception and
                // then returns the response it carries.
                Logger?.WriteException(resEx);
                ret = resEx.Response.ToSingleResponse<VendaModels.ResumoVendaModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                ret = new SingleResponse<VendaModels.ResumoVendaModel>(ex);
            }
            finally
            {
                // Unit stays null after a failed Create, so it is disconnected only when created.
                unit?.Disconnect();
            }
            swExec.Stop();
            // Runs after finally, so the elapsed time is registered for both successful and failed
            // calls.
            Execution.Register(this, swExec.Elapsed);
            return ret;
        }

        public SingleResponse<VendaModels.ResumoValoresModel> SelecionarResumoValores(int codPedido)
        {
            SingleResponse<VendaModels.ResumoValoresModel> ret;
            IUnitOptions unit = null;
            try
            {
                VendaModels.ResumoValoresModel retModel = new VendaModels.ResumoValoresModel();

                unit = UnitUtils.Create(Logger, DbSettings);
                IPedidoService dbPedido = Factory.CriarPedidoService(unit);
                SingleResponse<PedidoModels.ValolesVendaModel> resValores = dbPedido.SelecionarValores(codPedido);
                resValores.ThrowWhenFalse();
                retModel.Totais = resValores.Model;
                // The paid total is read through the same unit as the totals above.
                retModel.ValorTotalPago = this.CalcularTotalPagoInternal(unit, codPedido);
                // Not clamped at zero: totals of 100 with 120 paid give -20, whereas
                // PermitirPagamento refuses any further payment for that order.
                retModel.ValorRestantePagar = retModel.Totais.ValorTotal - retModel.ValorTotalPago;

                ret = new SingleResponse<VendaModels.ResumoValoresModel>(retModel);
            }
            catch (ResponseException resEx)
            {
                Logger?.WriteException(resEx);
                ret = resEx.Response.ToSingleResponse<VendaModels.ResumoValoresModel>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                ret = new SingleResponse<VendaModels.ResumoValoresModel>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
            return ret;
        }

        public SingleResponse<VendaModels.ResumoImpressao> SelecionarResumoImpressao(int codPedido)
        {
            SingleResponse<VendaModels.ResumoImpressao> ret;
            // Default param only; unlike the sale summary, a finalized order does not switch to
            // listing inactive items here.
            ItemPedidoModels.SelecaoEstruturaParam param = new ItemPedidoModels.SelecaoEstruturaParam();
            IUnitOptions unit = null;
            try
            {
                unit = UnitUtils.Create(Logger, DbSettings);
                IPedidoService dbPedido = Factory.CriarPedidoService(unit);
                IClienteService dbCliente = Factory.CriarClienteService(unit);
                IItemPedidoService dbPedidoItem = Factory.CriarItemPedidoService(unit);
                IPagamentoService dbPagamento = Factory.CriarPagamentoService(unit);

                var resPedido = dbPedido.Selecionar(codPedido);
                resPedido.ThrowWhenFalse();
                PedidoModels.PedidoDto pedido = resPedido.Model;

                VendaModels.ResumoImpressao retModel = new VendaModels.ResumoImpressao();

                // Item and grand totals fall back to zero when null, while service, delivery, tax
                // and discount values are copied as they are. TipoEntrega and FormaPagamento start
                // null and are filled only further down.
                retModel.Pedido = new VendaModels.ResumoPedido
                {
                    TipoEntrega = null,
                    FormaPagamento = null,
                    Observacao = pedido.Observacao,

                    ValorItens = pedido.ValorTotalItens ?? 0m,
                    ValorServico = pedido.ValorServico,
                    ValorEntrega = pedido.ValorEntrega,
                    ValorIva = pedido.ValorIva,
                    ValorDesconto = pedido.ValorDesconto,
                    ValorDescontoIcmsDeson = pedido.ValorDescontoIcmsDeson,
                    ValorTotal = pedido.ValorTotal ?? 0m,
                };

                // The printed code is the order's Senha when present, otherwise its Codigo.
                if (pedido.Senha.HasValue)
                    retModel.Pedido.Codigo = pedido.Senha.Value;
                else
                    retModel.Pedido.Codigo = pedido.Codigo;

                // Delivery data takes precedence over the linked contact. When DeliveryDto exists,
                // the customer and address come from it and CodigoContatoCliente is not read.
                if (pedido.DeliveryDto != null)
                {
                    var delivery = pedido.DeliveryDto;

                    // Stores the description text of the enum value for printing, not the value
                    // itself.
                    retModel.Pedido.TipoEntrega = CALVONO.Common.EnumHelper.GetDescription<CALVONO.Common.EntregaTipos>(delivery.TipoEntregaEnum);

                    // The mobile number is preferred, and a null or empty one falls back to
                    // FonePrincipal.
                    retModel.Cliente = new VendaModels.ResumoCliente
                    {
                        Nome = delivery.Nome,
                        Telefone = !string.IsNullOrEmpty(delivery.FoneCelular) ? delivery.FoneCelular : delivery.FonePrincipal,
                    };

                    retModel.Endereco = new VendaModels.ResumoEndereco
                    {
                        Logradouro = delivery.Endereco,
                        Numero = delivery.Numero,
                        Complemento = delivery.Complemento,
                        Bairro = delivery.Bairro,
                        Cep = delivery.Cep,
                        Referencia = delivery.Referencia,
                        Cidade = delivery.Cidade,
                        UF = delivery.UF,
                    };
                }
                else if (pedido.CodigoContatoCliente.HasValue)
                {
                    // Only the customer name and phone are filled on this path, so Endereco stays
                    // unset.
                    var resCliente = dbCliente.Selecionar(pedido.CodigoContatoCliente.Value);
                    resCliente.ThrowWhenFalse();
                    var cliente = resCliente.Model;

                    retModel.Cliente = new VendaModels.ResumoCliente
                    {
                        Nome = cliente.Nome,
                        Telefone = !string.IsNullOrEmpty(cliente.TelefoneCelular) ? cliente.TelefoneCelular : cliente.Telefone,
                    };
                }

                // Builds one printed entry from a group: the item's name, its quantity and its
                // note with NUL characters removed. It adds one entry per complement carrying only
                // name and quantity, and complements are not expanded any further.
                Func<ItemPedidoModels.PedidoItemVisaoGrupo, VendaModels.ResumoItemPai> montarItemPai = delegate (ItemPedidoModels.PedidoItemVisaoGrupo grupo)
                {
                    VendaModels.ResumoItemPai resItemPai = new VendaModels.ResumoItemPai
                    {
                        Nome = grupo.Item.NomeProduto,
                        Quantidade = grupo.Item.Quantidade,
                        Observacao = grupo.Item.Observacao?.Replace("\0", "")
                    };

                    foreach (var complemento in grupo.Complementos)
                    {
                        VendaModels.ResumoItemPai resItemFilho = new VendaModels.ResumoItemPai
                        {
                            Nome = complemento.Content.NomeProduto,
                            Quantidade = complemento.Content.Quantidade,
                        };
                        resItemPai.Complementos.Add(resItemFilho);
                    }

                    return resItemPai;
                };

                var resItens = dbPedidoItem.ListarItemVisaoEstrutura(codPedido, param);
                resItens.ThrowWhenFalse();
                retModel.Itens = new System.Collections.Generic.List<VendaModels.ResumoItemPai>();
                foreach (var item in resItens.Model)
                {
                    VendaModels.ResumoItemPai resItemPai = montarItemPai(item.Principal);
                    // Filhos is assigned only when the structure has children; otherwise it keeps
                    // whatever the new ResumoItemPai holds.
                    if (item.Filhos != null)
                    {
                        resItemPai.Filhos = new List<VendaModels.ResumoItemPai>();
                        foreach (var grupo in item.Filhos)
                        {
                            VendaModels.ResumoItemPai resGrupoFilho = montarItemPai(grupo.Content);
                            resItemPai.Filhos.Add(resGrupoFilho);
                        }
                    }
                    retModel.Itens.Add(resItemPai);
                }

                // Only the first listed payment supplies FormaPagamento, and with no payments it
                // stays null.
                var resPagamentos = dbPagamento.ListarPedido(codPedido, true);
                resPagamentos.ThrowWhenFalse();
                var primeiroPagamento = resPagamentos.Model.FirstOrDefault();
                if (primeiroPagamento != null)
                    retModel.Pedido.FormaPagamento = primeiroPagamento.FormaPagamento;

                ret = new SingleResponse<VendaModels.ResumoImpressao>(retModel);
            }
            catch (ResponseException resEx)
            {
                Logger?.WriteException(resEx);
                ret = resEx.Response.ToSingleResponse<VendaModels.ResumoImpressao>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                ret = new SingleResponse<VendaModels.ResumoImpressao>(ex);
            }
            finally
            {
                unit?.Disconnect();
            }
            return ret;
        }

        #endregion

        #region Métodos pvt

        /// <summary>
        /// Always throws a plain Exception with a fixed message. Inside one of these methods' try
        /// blocks it would reach the general catch and become a failed response.
        /// </summary>
        void GerarExcecaoInternal()
        {
            throw new Exception("GerarExcecao=true");
        }

        #endregion
    }
}
