/*
 * Edits the items of an existing order: it copies an item into a destination order, changes an
 * item's quantity, replaces or duplicates an item from supplied structures, and deletes an item.
 * Each public method opens its own unit with UnitUtils.Create and builds every service from that
 * same options object, so they all share one connection and one transaction. Quantity change and
 * edit work as delete-then-add: the old item is excluded, a new one is created through
 * AdicionarItemInternal, the payment is moved or deleted, and the new item is linked to the
 * original. Inner responses go through ThrowWhenFalse, the catch blocks turn whatever is raised
 * into a failed response, and finally always disconnects.
 */
using Consumer.Abstractions.Data.V2;
using Consumer.Abstractions.Data.V2.Repositories.Crud;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.Services.V20.Pedidos.Extensoes;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using static Consumer.Services.V20.Pedidos.VendaHubService;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using ItemPedidoService = Consumer.Services.V20.Pedidos.ItemPedidoService;
using iabstraction = Consumer.ServiceAbstractions.Services.Pedidos;
using itemAbstraction = Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using pedAbstraction = Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using sde = Consumer.Services.V20.Pedidos.Extensoes.GeralExtension;
using vendModels = Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;

namespace Consumer.Services.V20.Pedidos
{
    public partial class VendaHubService : HubService, IVendaHubService
    {
        #region Copiar Item
        /// <inheritdoc/>
        public ListResponse<int> CopiarItem(int codPedidoItem, CopiarItemParam param)
        {

            // Every path through the try and catch blocks assigns this before it is returned.
            ListResponse <int> result = null;

            List<int> itensCriados = null;
            // Holds the handle returned by StartTransaction, which the inner finally needs to
            // commit or roll back.
            string transacaoEdicao = null;
            // Becomes true only after the last write inside the transaction, so any exception
            // there leaves it false and causes a rollback.
            bool sucessoTransacao = false;

            // Declared outside the try so finally can disconnect it; it stays null if Create
            // itself throws, hence the null-conditional call.
            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                // All three services come from the same options, so their writes join the
                // transaction started later on options.Unit.
                var pedidoService = Factory.CriarPedidoService(options);
                var itemService = Factory.CriarItemPedidoService(options);
                var comumPedidoService = Factory.CriarComumPedidoService(options);

                // NovaQuantidade is nullable (see the null check below). A lifted comparison with
                // null is false, so a null quantity passes this check and the copy keeps the
                // source quantity, while 0 or -1 is rejected.
                if (param.NovaQuantidade <= 0)
                {
                    throw new RuleValidationException("Quantidade inválida!");
                }

                //valida se pedido está disponível para edição
                var paramValidacao = new pedAbstraction.ValidarEdicaoPedidoParam(true);
                // Editability is checked on the destination order, not on the order that owns the
                // source item.
                pedidoService.ValidarEdicao(param.CodigoPedidoDestino, paramValidacao).ThrowWhenFalse();

                //valida se o status do deliver está apto para editar pedido
                pedidoService.VerificarStatusDelivery(param.CodigoPedidoDestino).ThrowWhenFalse();

                // If Origem is null, GetValueOrDefault yields the enum's default value, and the
                // platform is derived from that.
                var paramValidacaoItem = new itemAbstraction.ValidacaoItemCopiaParam()
                {
                    Plataforma = param.Origem.GetValueOrDefault().ObterPlataforma()
                };
                var validacao = itemService.ValidarItemPassivelCopia(codPedidoItem, paramValidacaoItem);
                validacao.ThrowWhenFalse();
                // There are two levels of failure: ThrowWhenFalse covers a failed call, while a
                // successful call whose Model is false means the item cannot be copied, and its
                // Message becomes the rule error.
                if (!validacao.Model)
                {
                    throw new RuleValidationException(validacao.Message);
                }

                var resultadoEstruturaModel = itemService.CopiarItemEstruturaModel(codPedidoItem, false);
                resultadoEstruturaModel.ThrowWhenFalse();

                var itemEstrutura = resultadoEstruturaModel.Model;

                // The quantity is overwritten before pricing, so AtribuirPrecoEstrutura and
                // CalcularValorEstrutura work on the new quantity. For example, a copy with
                // NovaQuantidade 3 is priced and valued for 3 units.
                if (param.NovaQuantidade != null)
                {
                    itemEstrutura.Principal.Item.Quantidade = param.NovaQuantidade.Value;
                }

                // The price from param.Valor is set first and the structure value is calculated
                // from it afterwards; swapping these two calls would calculate on the old price.
                var resultItemComValorAtribuido = itemService.AtribuirPrecoEstrutura(itemEstrutura, param.Valor);
                resultItemComValorAtribuido.ThrowWhenFalse();

                itemEstrutura = resultItemComValorAtribuido.Model;

                var resltadoParam = itemService.CalcularValorEstrutura(itemEstrutura);
                resltadoParam.ThrowWhenFalse();

                itemEstrutura = resltadoParam.Model;

                var paramNovoItem = param.MapObject<itemAbstraction.NovoItemParam>();
                // Set after MapObject, so it overrides any value the mapping copied from param.
                paramNovoItem.CalculaValorItem = true;

                var configuracaoPedido = ConfiguracaoFlyweight.GetPedidoConfig();
                // The size-pricing flag follows the order configuration's CobraPizzaMaiorValor
                // setting.
                paramNovoItem.AtribuiPrecoTamanho = configuracaoPedido.CobraPizzaMaiorValor;

                // Only the insertion runs inside the transaction; an exception still reaches the
                // outer catch blocks once the rollback in finally has run.
                try
                {
                    transacaoEdicao = options.Unit.StartTransaction();

                    itensCriados = AdicionarItemInternal(options, param.CodigoPedidoDestino, paramNovoItem, itemEstrutura);

                    sucessoTransacao = true;
                }
                finally
                {
                    if (transacaoEdicao != null)
                    {
                        if (sucessoTransacao)
                        {
                            options.Unit.CommitTransaction(transacaoEdicao);
                        }
                        else
                        {
                            options.Unit.RollbackTransaction(transacaoEdicao);
                        }

                        // Clearing the handle keeps a completed transaction from being resolved
                        // twice.
                        transacaoEdicao = null;
                    }
                }

                // The mobile tag is refreshed only for these two origins.
                if (param.Origem == PedidoOrigens.TotemWinthor || param.Origem == PedidoOrigens.MobileWinthor)
                {
                    pedidoService.AtualizarTagMobileNovoItem(param.CodigoPedidoDestino).ThrowWhenFalse();
                }

                // These follow-up steps run after the commit. If one of them fails, the copied
                // item stays saved even though the method returns a failure.
                if (param.RecalcularPedido)
                {
                    pedidoService.AtualizarValores(param.CodigoPedidoDestino).ThrowWhenFalse();
                }

                if (param.InserirMensagem)
                {
                    comumPedidoService.GerenciarFilaEnvio(param.CodigoPedidoDestino).ThrowWhenFalse();
                }

                if (param.InserirMensagemNotificacao)
                {
                    var mensagemNotificacao = param.CriarMensagemNotificacao(iabstraction.AlteracoesPedido.AdicaoItem);
                    comumPedidoService.CriarMensagemNotificacao(param.CodigoPedidoDestino, mensagemNotificacao).ThrowWhenFalse();
                }

                // On success the response carries every id that AdicionarItemInternal returned.
                result = new ListResponse<int>(itensCriados);
            }
            catch (RuleValidationException ex1)
            {
                // Rule errors are logged by message only. This catch exists only in this method;
                // the other public methods here route such exceptions to the general Exception
                // handler.
                Logger?.WriteError(ex1.Message);
                result = new ListResponse<int>(ex1);
            }
            catch (ResponseException ex2)
            {
                Logger?.WriteResponse(ex2.Response);
                result = ex2.Response.ToListResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                result = new ListResponse<int>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return result;
        }
        #endregion

            #region Verificar Edição do Item

        /// <summary>
        /// Checks that the item is editable, loads it, checks the delivery status and editability
        /// of its order, and returns the order and payment codes. The public edit methods call this
        /// before they open their transaction.
        /// </summary>
        private InfoEdicaoItem VerificarEdicaoItemInternal(IUnitOptions options, int codPedidoItem)
        {
            var info = new InfoEdicaoItem();

            var pedidoService = Factory.CriarPedidoService(options);

            Factory.CriarItemPedidoService(options).VerificarEdicao(codPedidoItem).ThrowWhenFalse();

            // Find returns null for an unknown code, which becomes a not-found rule error with the
            // code formatted into the message.
            var itemPedido = options.Unit.PedidoItem.Find(codPedidoItem);
            if (itemPedido == null)
            {
                throw new RuleValidationException(string.Format(PadraoRes.NaoLocalizado, codPedidoItem));
            }
            // CODIGOPEDIDO is nullable and read with .Value, so an item without an order code
            // throws here.
            pedidoService.VerificarStatusDelivery(itemPedido.CODIGOPEDIDO.Value).ThrowWhenFalse();

            info.CodigoPedido = itemPedido.CODIGOPEDIDO.Value;
            // The payment code may be null; callers act on it only when HasValue is true.
            info.CodigoPagamento = itemPedido.CODIGOPAGAMENTO;

            var paramValidacao = new pedAbstraction.ValidarEdicaoPedidoParam(true);
            pedidoService.ValidarEdicao(info.CodigoPedido, paramValidacao).ThrowWhenFalse();

            return info;
        }
        #endregion

        #region Excluir Pagamento
        /// <summary>
        /// Deletes a payment and records the administrator user and the reason with the deletion.
        /// </summary>
        private void ExcluirPagamentoInternal(IUnitOptions options, int codPagamento, int codUsuarioAdmin, string motivo)
        {
            var paramExclusaoPagamento = new Consumer.ServiceAbstractions.Services.Financas.PagamentoModels.ExclusaoPagamentoParam(codUsuarioAdmin, motivo);

            Factory.CriarPagamentoService(options).Excluir(codPagamento, paramExclusaoPagamento).ThrowWhenFalse();
        }
        #endregion

        #region Transferir Pagamentos 

        /// <summary>
        /// Moves the payment from the old item (codPedidoItem) to the replacement (codNovoItem);
        /// the new item must already exist.
        /// </summary>
        private void TransferirPagamentoInternal(IUnitOptions options, int codPedidoItem, int codNovoItem, int codPagamento)
        {
            var paramTransferencia = new itemAbstraction.TransferenciaPagamentoParam(codPedidoItem, codNovoItem, codPagamento);
            Factory.CriarItemPedidoService(options).TransferirPagamento(paramTransferencia).ThrowWhenFalse();
        }
        #endregion

        #region Alterar Quantidade
        /// <inheritdoc/>
        public SingleResponse<int> AlterarQuantidadeItem(int codPedidoItem, VendaAlteracaoQuantidadeItemParam param)
        {
            // Left unassigned on purpose; definite assignment is satisfied because the try and
            // both catch blocks assign it.
            SingleResponse<int> result;

            int codNovoItem;
            decimal quantidadeAntiga;
            string motivo;
            string transacaoEdicao = null;
            bool sucessoTransacao = false;

            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                //Services
                var pedidoService = Factory.CriarPedidoService(options);
                var itemService = Factory.CriarItemPedidoService(options);
                var comumPedidoService = Factory.CriarComumPedidoService(options);

                //valida, busca código do pedido e valida o item de pedido a ser excluido
                var infoEdicaoItem = VerificarEdicaoItemInternal(options, codPedidoItem);

                //cria estrutura de item
                var resultadoEstruturaModel = itemService.SelecionarItemEstruturaModel(codPedidoItem);
                resultadoEstruturaModel.ThrowWhenFalse();
                // The structure is read before the old item is excluded, so it still carries all
                // of the old item's data for the new insertion.
                var itemEstrutura = resultadoEstruturaModel.Model;

                // The old quantity is captured before it is overwritten, so it can go into the
                // reason. For example, 2 changed to 5 gives "Alteração da quantidade do item: 2 ->
                // 5".
                quantidadeAntiga = itemEstrutura.Principal.Item.Quantidade;
                itemEstrutura.Principal.Item.Quantidade = param.NovaQuantidade;
                itemEstrutura.Principal.Item.OrigemEnum = param.Origem;

                motivo = $"Alteração da quantidade do item: {quantidadeAntiga} -> {param.NovaQuantidade}";

                try
                {
                    transacaoEdicao = options.Unit.StartTransaction();

                    //exclui item de pedido
                    var paramExclusao = param.MapObject<itemAbstraction.ExclusaoItemParam>();
                    paramExclusao.Motivo = motivo;
                    // The old item is excluded before the new one is added, and the shared reason
                    // is recorded on the exclusion.
                    itemService.Excluir(codPedidoItem, paramExclusao).ThrowWhenFalse();

                    //adiciona item com nova estrutura em um novo pedido de item
                    var paramNovoItem = param.MapObject<itemAbstraction.NovoItemParam>();
                    // FirstOrDefault gives 0 if no id comes back; that 0 is then used for the
                    // payment transfer and the origin link.
                    codNovoItem = AdicionarItemInternal(options, infoEdicaoItem.CodigoPedido, paramNovoItem, itemEstrutura).FirstOrDefault();

                    //codigo do pagamento
                    if (infoEdicaoItem.CodigoPagamento.HasValue)
                    {
                        // With TransferirPagamento the payment follows the new item; otherwise it
                        // is deleted under the same reason as the exclusion.
                        if (param.TransferirPagamento)
                        {
                            TransferirPagamentoInternal(options, codPedidoItem, codNovoItem, infoEdicaoItem.CodigoPagamento.Value);
                        }
                        else
                        {
                            ExcluirPagamentoInternal(options, infoEdicaoItem.CodigoPagamento.Value, param.CodigoUsuarioAdmin, motivo);
                        }
                    }

                    // Links the new item to the one it replaces, so the history between the two is
                    // kept.
                    itemService.AtribuirItemOrigem(codNovoItem, codPedidoItem).ThrowWhenFalse();

                    sucessoTransacao = true;
                }
                finally
                {
                    if (transacaoEdicao != null)
                    {
                        if (sucessoTransacao)
                        {
                            options.Unit.CommitTransaction(transacaoEdicao);
                        }
                        else
                        {
                            options.Unit.RollbackTransaction(transacaoEdicao);
                        }

                        transacaoEdicao = null;
                    }
                }

                //atualiza valores do pedido
                pedidoService.AtualizarValores(infoEdicaoItem.CodigoPedido).ThrowWhenFalse();

                //insere pedido na fila de envio de mensagens
                comumPedidoService.GerenciarFilaEnvio(infoEdicaoItem.CodigoPedido).ThrowWhenFalse();

                if (param.InserirMensagemNotificacao)
                {
                    var mensagemNotificacao = param.CriarMensagemNotificacao(iabstraction.AlteracoesPedido.AdicaoItem);
                    comumPedidoService.CriarMensagemNotificacao(infoEdicaoItem.CodigoPedido, mensagemNotificacao).ThrowWhenFalse();
                }

                // Returns the id of the replacement item, not the original one.
                result = new SingleResponse<int>() { Model = codNovoItem };
            }
            catch (ResponseException ex2)
            {
                Logger?.WriteResponse(ex2.Response);
                result = ex2.Response.ToSingleResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                result = new SingleResponse<int>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return result;
        }
        #endregion

        #region Edição do Item
        /// <inheritdoc/>
        public SingleResponse<int> EditarItem(int codPedidoItem, VendaEdicaoItemParam param, IEnumerable<itemAbstraction.ItemEstruturaModel> estruturas)
        {
            SingleResponse<int> result = null;

            // A value of 0 means no new item yet. The first non-zero id produced in the loop is
            // kept and becomes the method's result.
            int codNovoItem = 0;
            string motivo;
            string transacaoEdicao = null;
            bool sucessoTransacao = false;

            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                //Services

                var pedidoService = Factory.CriarPedidoService(options);
                var itemService = Factory.CriarItemPedidoService(options);
                var comumPedidoService = Factory.CriarComumPedidoService(options);

                //valida, busca código do pedido e valida o item de pedido a ser excluido
                var infoEdicaoItem = VerificarEdicaoItemInternal(options, codPedidoItem);

                try
                {
                    transacaoEdicao = options.Unit.StartTransaction();

                    // In replace mode (Duplicar false) the original is excluded with
                    // DevolucaoEstoque cleared. In duplicate mode the original stays, and the
                    // structures receive the collaborator when its code is positive.
                    if (!param.Duplicar)
                    {
                        motivo = $"Alteração do item: {codPedidoItem}";
                        //exclui item de pedido
                        var paramExclusaoItem = param.MapObject<itemAbstraction.ExclusaoItemParam>();
                        paramExclusaoItem.Motivo = motivo;
                        paramExclusaoItem.DevolucaoEstoque = null;
                        itemService.Excluir(codPedidoItem, paramExclusaoItem).ThrowWhenFalse();
                    }
                    else
                    {
                        motivo = $"Duplicação do item: {codPedidoItem}";

                        if (param.CodigoColaborador > 0)
                        {
                            estruturas = AtribuirColaboradorEstrutura(estruturas, param.CodigoColaborador);
                        }
                    }

                    var paramNovoItem = param.MapObject<itemAbstraction.NovoItemParam>();

                    // The payment handling and the origin link run only in the first iteration,
                    // for the id then held in codNovoItem. For example, with two structures
                    // yielding 101 and 102 in replace mode, the payment goes to 101, 101 is linked
                    // to the original, and 102 is only inserted.
                    bool primeiroLoop = true;
                    // With an empty structure list nothing is added and the result stays 0, while
                    // in replace mode the original has still been excluded.
                    foreach (var itemEstrutura in estruturas)
                    {
                        var codItemPedido = AdicionarItemInternal(options, infoEdicaoItem.CodigoPedido, paramNovoItem, itemEstrutura);

                        if (codNovoItem == 0)
                        {
                            codNovoItem = codItemPedido.FirstOrDefault();
                        }

                        if (!param.Duplicar)
                        {
                            if (primeiroLoop)
                            {
                                if (infoEdicaoItem.CodigoPagamento.HasValue)
                                {
                                    if (param.TransferirPagamento)
                                    {
                                        TransferirPagamentoInternal(options, codPedidoItem, codNovoItem, infoEdicaoItem.CodigoPagamento.Value);
                                    }
                                    else
                                    {
                                        ExcluirPagamentoInternal(options, infoEdicaoItem.CodigoPagamento.Value, param.CodigoUsuarioAdmin, motivo);
                                    }
                                }

                                itemService.AtribuirItemOrigem(codNovoItem, codPedidoItem).ThrowWhenFalse();
                            }
                        }

                        primeiroLoop = false;
                    }
                    sucessoTransacao = true;
                }
                finally
                {
                    if (transacaoEdicao != null)
                    {
                        if (sucessoTransacao)
                        {
                            options.Unit.CommitTransaction(transacaoEdicao);
                        }
                        else
                        {
                            options.Unit.RollbackTransaction(transacaoEdicao);
                        }

                        transacaoEdicao = null;
                    }
                }

                //atualiza valores do pedido
                pedidoService.AtualizarValores(infoEdicaoItem.CodigoPedido).ThrowWhenFalse();

                //insere pedido na fila de envio de mensagens
                comumPedidoService.GerenciarFilaEnvio(infoEdicaoItem.CodigoPedido).ThrowWhenFalse();

                // Monitor data is copied from the excluded item to its replacement, after the
                // commit; this does not happen when duplicating.
                if (!param.Duplicar)
                {
                    itemService.CopiarDadosMonitor(codPedidoItem, codNovoItem).ThrowWhenFalse();
                }

                if (param.InserirMensagemNotificacao)
                {
                    var mensagemNotificacao = param.CriarMensagemNotificacao(iabstraction.AlteracoesPedido.AdicaoItem);
                    comumPedidoService.CriarMensagemNotificacao(infoEdicaoItem.CodigoPedido, mensagemNotificacao).ThrowWhenFalse();
                }

                // Success is set explicitly on the response together with the first new item id.
                result = new SingleResponse<int>() { Model = codNovoItem, Success = true };
            }
            catch (ResponseException ex2)
            {
                Logger?.WriteResponse(ex2.Response);
                result = ex2.Response.ToSingleResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                result = new SingleResponse<int>(ex);
            }
            finally
            {
                options?.Disconnect();
            }

            return result;
        }
        #endregion

        #region Excluir Item
        /// <inheritdoc/>
        public IExecutionResponse ExcluirItem(int codPedidoItem, VendaExclusaoItemParam param)
        {
            // Unlike the other methods, the transaction here spans every step and is resolved in
            // finally from result.Success. A failure in recalculation or messaging therefore also
            // rolls back the deletion.
            IExecutionResponse result = null;
            string transacaoEdicao = null;

            IUnitOptions options = null;
            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                //Services
                var pedidoService = Factory.CriarPedidoService(options);
                var itemService = Factory.CriarItemPedidoService(options);
                var fidelidadeService = Factory.CriarFidelidadeService(options);
                var comumPedidoService = Factory.CriarComumPedidoService(options);

                //valida, busca código do pedido e valida o item de pedido a ser excluido
                var infoEdicaoItem = VerificarEdicaoItemInternal(options, codPedidoItem);

                // Started after VerificarEdicaoItemInternal, so a validation failure leaves the
                // handle null and finally has nothing to resolve.
                transacaoEdicao = options.Unit.StartTransaction();

                //exclui item de pedido
                var paramExclusao = param.MapObject<itemAbstraction.ExclusaoItemParam>();
                itemService.Excluir(codPedidoItem, paramExclusao).ThrowWhenFalse();

                if (infoEdicaoItem.CodigoPagamento.HasValue)
                {
                    // The item's payment is deleted together with it, under the reason supplied by
                    // the caller.
                    ExcluirPagamentoInternal(options, infoEdicaoItem.CodigoPagamento.Value, param.CodigoUsuarioAdmin, param.Motivo);
                }

                //estorna pontuação de resgate de produtos relacionados
                var paramEstorno = new Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels.EstornoExtratoParam() { CodigoUsuario = param.CodigoUsuarioAdmin, Motivo = param.Motivo, PermiteEstornoDebito = true };
                // Reverses loyalty redemptions tied to the cancelled item. PermiteEstornoDebito is
                // set to true on this reversal.
                fidelidadeService.EstornarResgateItemCancelado(codPedidoItem, paramEstorno).ThrowWhenFalse();

                //atualiza valores do pedido
                pedidoService.AtualizarValores(infoEdicaoItem.CodigoPedido).ThrowWhenFalse();

                // Unlike AlterarQuantidadeItem and EditarItem, queueing for sending is optional
                // here.
                if (param.InserirMensagem)
                {
                    //insere pedido na fila de envio de mensagens
                    comumPedidoService.GerenciarFilaEnvio(infoEdicaoItem.CodigoPedido).ThrowWhenFalse();
                }

                if (param.InserirMensagemNotificacao)
                {
                    var mensagemNotificacao = param.CriarMensagemNotificacao(iabstraction.AlteracoesPedido.AdicaoItem);
                    comumPedidoService.CriarMensagemNotificacao(infoEdicaoItem.CodigoPedido, mensagemNotificacao).ThrowWhenFalse();
                }

                // The commit in finally happens only if this response reports Success.
                result = new ExecutionResponse();
            }
            catch (ResponseException ex2)
            {
                Logger?.WriteResponse(ex2.Response);
                // Error responses are built as SingleResponse<int> and returned through the
                // IExecutionResponse interface.
                result = ex2.Response.ToSingleResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                result = new SingleResponse<int>(ex);
            }
            finally
            {
                if (transacaoEdicao != null)
                {
                    // A null result is also rolled back, so the deletion is committed only when
                    // the response explicitly reports success.
                    if (result != null && result.Success)
                    {
                        options.Unit.CommitTransaction(transacaoEdicao);
                    }
                    else
                    {
                        options.Unit.RollbackTransaction(transacaoEdicao);
                    }
                }

                // Disconnects only after the transaction has been committed or rolled back,
                // because both calls need the open unit.
                options?.Disconnect();
            }

            return result;
        }
        #endregion
    }
}
