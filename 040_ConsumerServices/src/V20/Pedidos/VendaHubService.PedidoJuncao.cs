/*
 * Merges several source orders into one destination order chosen by its table or tab number. It
 * reuses the newest open order with that number, or creates a new one. JuntarPedidos validates the
 * sources through ValidarPedidosJuncao, then starts one transaction for all writes. For each valid
 * source, JuntarItensInternal moves the items, payments are transferred, and the source is either
 * deleted or recalculated. The destination is then recalculated, its totals logged and
 * notifications sent. Whether to commit or roll back is decided in finally from the final
 * response's Success.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.ServiceAbstractions.Services.Geral.LogGeralModels;
using Consumer.ServiceAbstractions.Services.Regras;
using Consumer.Services.V20.Pedidos.Extensoes;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using CALVONO.Common;
using CALVONO.Common.Data.EF.Patterns.V2.Repositories;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Business;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Consumer.Services.V20.Pedidos
{
    public partial class VendaHubService
    {
        /// <summary>
        /// Sorts source codes into valid ones and error messages. An invalid code does not stop the
        /// loop. The checks run in order: not found, closed (DATAFECHAMENTO set), deleted
        /// (DATADELETE set), then the same order as the destination. The first failing check writes
        /// the message. Example: sources [10, 12, 15], with 12 closed and the destination at 15,
        /// give Model [10] and two messages.
        /// </summary>
        private ListResponse<int> ValidarPedidosJuncao(IUnitOptions options, int codPedidoDestino, int[] codigosPedidoOrigem)
        {
            List<int> listCodigosValidos = new List<int>();
            List<string> listMsgErro = new List<string>();

            PEDIDOS? pedidoOrigem;

            // One select-options object is reused for every Find in the loop.
            EFSelectOptions<PEDIDOS> so = new EFSelectOptions<PEDIDOS>();

            foreach (var codigoPedidoOrigem in codigosPedidoOrigem)
            {
                pedidoOrigem = options.Unit.Pedido.Find(codigoPedidoOrigem, so);

                if (pedidoOrigem is null)
                {
                    //Pedido '{0}' não encontrado.
                    listMsgErro.Add(string.Format("Pedido '{0}' não encontrado.", codigoPedidoOrigem));
                    continue;
                }

                if (pedidoOrigem.DATAFECHAMENTO.HasValue)
                {
                    //Pedido '{0}', mesa/comanda nº {1} - '{2}'.
                    listMsgErro.Add(
                        string.Format(
                            "Pedido '{0}', mesa/comanda nº {1} - '{2}'.",
                            pedidoOrigem.CODIGO,
                            pedidoOrigem.NUMERO,
                            "finalizado"
                         )
                    );
                    continue;
                }


                if (pedidoOrigem.DATADELETE.HasValue)
                {
                    //Pedido '{0}', mesa/comanda nº {1} - '{2}'.
                    listMsgErro.Add(
                        string.Format(
                            "Pedido '{0}', mesa/comanda nº {1} - '{2}'.",
                            pedidoOrigem.CODIGO,
                            pedidoOrigem.NUMERO,
                            "cancelado"
                         )
                    );
                    continue;
                }

                // codPedidoDestino is an order code (CODIGO), not a table number. JuntarPedidos
                // passes the resolved open order's code.
                if (pedidoOrigem.CODIGO == codPedidoDestino)
                {
                    //Pedido de origem e destino é o mesmo '{0}'.
                    listMsgErro.Add(string.Format("Pedido de origem e destino é o mesmo '{0}'.", pedidoOrigem.CODIGO));
                    continue;
                }


                listCodigosValidos.Add(codigoPedidoOrigem);
            }

            // Valid codes and messages travel together. The caller uses Model as the list of
            // sources to merge.
            return new ListResponse<int>(listCodigosValidos) { ErrorMessages = listMsgErro };
        }
        /// <summary>
        /// Moves one source order's items into the destination. It first links the two orders, then
        /// for each main item it copies the structure, adds the copy to the destination and deletes
        /// the original. It writes through the caller's options, so its work belongs to the
        /// transaction JuntarPedidos opened, and any ResponseException it throws leads to that
        /// transaction's rollback.
        /// </summary>
        private void JuntarItensInternal(IUnitOptions options, int codPedidoOrigem, int codPedidoDestino, JuncaoParam param)
        {
            IItemPedidoService servicoItemPedido = Factory.CriarItemPedidoService(options);

            ItemEstruturaModel itemEstruturaModel;

            // Fields shared with JuncaoParam are copied first. The lines below then override
            // origin, operator, price flags and the merge marker for every copied item.
            NovoItemParam novoItem = param.MapObject<NovoItemParam>();

            novoItem.Origem = PedidoOrigens.SistemaNotificacao;
            novoItem.OrigemOperacao = param.OrigemOperacao;
            novoItem.CodigoColaborador = param.CodigoColaborador;
            // Price assignment is turned off and JuncaoMesa is set, so AdicionarItemInternal
            // receives the copied items flagged as a merge.
            novoItem.AtribuiPreco = false;
            novoItem.AtribuiPrecoTamanho = false;
            novoItem.JuncaoMesa = true;

            ExclusaoItemParam excluirItem = param.MapObject<ExclusaoItemParam>();
            // The deletion reason names the destination code, so each deleted item records where
            // it went.
            excluirItem.Motivo = string.Format("Junção com pedido {0} ", codPedidoDestino);

            // The link is made before any item moves. If it fails, no item is touched for this
            // source.
            var vinculoResponse = servicoItemPedido.VincularTransferenciaPedido(codPedidoOrigem, codPedidoDestino);
            if (vinculoResponse.Success is false)
            {
                throw new ResponseException(vinculoResponse);
            }

            // Only the codes returned as main items are iterated. Each one is copied as a
            // structure model with the true flag before being added.
            var codigos = servicoItemPedido.SelecionarItensPrincipais(codPedidoOrigem);
            codigos.ThrowWhenFalse();

            SingleResponse<ItemEstruturaModel> itemEstruturaResponse;
            foreach (var codigo in codigos.Model)
            {
                itemEstruturaResponse = servicoItemPedido.CopiarItemEstruturaModel(codigo, true);
                itemEstruturaResponse.ThrowWhenFalse();
                itemEstruturaModel = itemEstruturaResponse.Model;

                AdicionarItemInternal(options, codPedidoDestino, novoItem, itemEstruturaModel);

                // A failed delete stops the merge, so the item is never left in both orders.
                servicoItemPedido.Excluir(codigo, excluirItem).ThrowWhenFalse();
            }
        }

        /// <summary>
        /// Este método auxiliar contém a lógica original para evitar a duplicação de código 
        /// tanto no método de mesa quanto no de comanda.
        /// </summary>
        public SingleResponse<int?> JuntarPedidos(int numeroPedidoDestino, JuncaoParam param)
        {
            // Assigned on both the success and the exception path. The finally block reads its
            // Success to decide between commit and rollback.
            SingleResponse<int?> response = null!;

            PEDIDOS? pedido;
            int numeroPedidoAberto;
            IEnumerable<int> listCodPedidosValidos;
            ExclusaoPedidoParam excluirPedido;
            AlteracoesPedido alteracao;
            IUnitOptions? options = null;
            string? transaction = null;

            // Stays 0 when the destination order has to be created, so the log then shows an
            // initial total of 0.
            decimal valorTotalInicial = 0;

            try
            {

                // The destination number is checked with IsBetween against 1 and
                // param.NumeroFichas before any connection is opened, so options is still null if
                // this throws.
                if (!numeroPedidoDestino.IsBetween(1, param.NumeroFichas))
                    throw new RuleValidationException(Resources.App.Forms.PedidoJuncaoRes.NumeroMesaComandaDestinoInvalido);

                options = UnitUtils.Create(Logger, DbSettings);

                IPedidoService servicoPedido = Factory.CriarPedidoService(options);
                IItemPedidoService servicoItemPedido = Factory.CriarItemPedidoService(options);
                IPagamentoService servicoPagamento = Factory.CriarPagamentoService(options);
                IComumPedidoService servicoComumPedido = Factory.CriarComumPedidoService(options);
                IValidacaoService validacaoService = Factory.CriarValidacaoService(options);
                ILogGeralService servicoLogGeral = Factory.CriarLogGeralService(options);

                // Matches open orders with the requested number, newest code first. Example:
                // number 7 has order 100 closed and orders 105 and 110 open, so 110 is chosen.
                EFSelectParam<PEDIDOS> filterPedidoAbertoDestino = new EFSelectParam<PEDIDOS>
                {
                    Filter =
                        r =>
                            r.NUMERO == numeroPedidoDestino &&
                            r.DATAFECHAMENTO == null &&
                            r.DATADELETE == null,
                    Order = r => r.OrderByDescending(s => s.CODIGO)
                };

                pedido = options.Unit.Pedido.FindFirst(filterPedidoAbertoDestino);

                if (pedido is null)
                {
                    // The order type comes from the number alone through
                    // PedidoFuncoes.RetornarTipo.
                    PedidosTipo tipoPedido = PedidoFuncoes.RetornarTipo(numeroPedidoDestino);

                    // Creation skips its own notification. The destination's notification is sent
                    // after the merge.
                    NovoPedidoParam novoPedidoParam = new()
                    {
                        Tipo = tipoPedido,
                        Origem = PedidoOrigens.SistemaNotificacao,
                        NumeroMesaComanda = numeroPedidoDestino,
                        QtdPessoas = 1,
                        PercentualTaxaServico = null,
                        MaquinaId = param.IdentificadorMaquina,
                        OrigemOperacao = param.OrigemOperacao,
                        NomeEstacao = Helper.NomeEstacao,
                        CodigoUsuario = param.CodigoUsuario,
                        CodigoColaborador = param.CodigoColaborador,
                        InserirMensagemNotificacao = false,
                        BuscarTaxaServico = true
                    };

                    // Creation happens before the transaction starts at StartTransaction. A later
                    // rollback of the merge does not cover this call.
                    var criaPedidoResponse = Criar(novoPedidoParam);
                    criaPedidoResponse.ThrowWhenFalse();

                    // From here on, numeroPedidoAberto holds the destination order's code, and
                    // every later call uses it.
                    numeroPedidoAberto = criaPedidoResponse.Model;
                }
                else
                {
                    numeroPedidoAberto = pedido.CODIGO;
                    valorTotalInicial = pedido.VALORTOTAL.GetValueOrDefault();
                }

                // Sources are validated against the resolved destination code, so the destination
                // itself can never be merged into itself.
                var listCodigosValidosResponse = ValidarPedidosJuncao(options, numeroPedidoAberto, param.CodigosPedidoOrigem);
                listCodigosValidosResponse.ThrowWhenFalse();

                listCodPedidosValidos = listCodigosValidosResponse.Model;

                // Having no valid source is a rule error. It is raised before any transaction
                // exists.
                if (listCodPedidosValidos.Count() == 0)
                {
                    throw new RuleValidationException(Resources.App.Forms.PedidoJuncaoRes.NaoHaPedidosJuntar);
                }

                // Everything from here to the destination notification runs in this one
                // transaction, across all sources.
                transaction = options.Unit.StartTransaction();
                foreach (var codigoOrigem in listCodPedidosValidos)
                {
                    //Join de Itens
                    JuntarItensInternal(options, codigoOrigem, numeroPedidoAberto, param);

                    // Transferência de Pagamentos
                    servicoPagamento.TransferirPedido(codigoOrigem, numeroPedidoAberto).ThrowWhenFalse();

                    // With ExcluirPedidoOrigem set, the emptied source is deleted and put through
                    // the cancellation queue with the same reason. Otherwise it is recalculated
                    // and kept.
                    if (param.ExcluirPedidoOrigem)
                    {
                        string motivoExclusao = string.Format(Resources.App.Forms.PedidoJuncaoRes.PedidoExcluidoMotivo, codigoOrigem, numeroPedidoAberto);

                        excluirPedido = new ExclusaoPedidoParam
                        {
                            CodigoUsuario = param.CodigoUsuario,
                            Motivo = motivoExclusao
                        };

                        //Exclusão do Pedido
                        servicoPedido.Excluir(codigoOrigem, excluirPedido).ThrowWhenFalse();
                        servicoComumPedido.GerenciarFilaCancelamentoPedido(codigoOrigem, motivoExclusao).ThrowWhenFalse();
                        // alteracao records which branch ran, so the source's notification can
                        // report a deletion or a sale change.
                        alteracao = AlteracoesPedido.Exclusao;
                    }
                    else
                    {
                        //Atualizar Valores do Pedido para popular as destotaizações de total de pagamentos, etc
                        //O metodo AtualizarValores, já atualiza o valor total do pedido
                        servicoPedido.AtualizarValores(codigoOrigem).ThrowWhenFalse();
                        alteracao = AlteracoesPedido.AlteracaoVenda;
                    }

                    //Notificação do Pedido Origem, apenas de exclusão ou alteração
                    if (param.InserirMensagemNotificacao)
                    {
                        var msgNotificacao = param.CriarMensagemNotificacao(alteracao);
                        servicoComumPedido.CriarMensagemNotificacao(codigoOrigem, msgNotificacao).ThrowWhenFalse();
                    }
                }

                //Atualizar Valores do Pedido Destino para destotaizações de total de pagamentos, etc
                //O metodo AtualizarValores, já atualiza o valor total do pedido
                servicoPedido.AtualizarValores(numeroPedidoAberto).ThrowWhenFalse();

                // The order is re-read after AtualizarValores so that VALORTOTAL reflects the
                // merged items.
                pedido = options.Unit.Pedido.Find(numeroPedidoAberto);

                // A null total counts as 0, matching how the initial total was read.
                decimal valorTotalFinal = pedido.VALORTOTAL.GetValueOrDefault();

                NovoLogParam logParam = new()
                {
                    CodigoOrigem = numeroPedidoAberto,
                    CodigoUsuario = param.CodigoUsuario,
                    Origem = "Junção de Pedidos",
                    Descricao = $"Totais inicial ({valorTotalInicial}) e final ({valorTotalFinal}) antes da junção com os pedidos {string.Join(",", listCodPedidosValidos)}"
                };
                // The log response is not checked, so a failed log entry does not fail the merge.
                servicoLogGeral.Criar(logParam);

                //Notificação do Pedido Destino
                if (param.InserirMensagemNotificacao)
                {
                    var msgNotificacao = param.CriarMensagemNotificacao(AlteracoesPedido.AlteracaoVenda);
                    servicoComumPedido.CriarMensagemNotificacao(numeroPedidoAberto, msgNotificacao).ThrowWhenFalse();
                }

                // The success response carries the destination order code, which may belong to a
                // newly created order.
                response = new SingleResponse<int?>(true, Resources.App.Forms.PedidoJuncaoRes.JuncaoRealizadaSucesso, numeroPedidoAberto);

                return response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);

                // Any exception, including the rule errors above, becomes a failed response. That
                // response is what leads the finally block to roll back.
                response = new SingleResponse<int?>(ex);

                return response;
            }
            finally
            {
                // transaction is set only once StartTransaction has run. The commit happens only
                // when the response reports success, and every other outcome rolls back before the
                // unit disconnects.
                if (transaction is not null)
                {
                    if (response?.Success == true)
                        options!.Unit.CommitTransaction(transaction);
                    else
                        options!.Unit.RollbackTransaction(transaction);
                }

                options?.Disconnect();
            }
        }
    }
}
