/*
 * Works through a batch of mobile-origin orders picked by tag and quantity, all on one unit of
 * work. For each order it recalculates values, tags the order "M-P" when no item is left
 * uncalculated, and queues a notification. When the order config enables passwords and the order
 * needs one, it assigns the password in a small transaction of its own. Each order runs in its own
 * try block. A failure is logged and that order is left out, and the loop moves on. The result
 * lists only the orders that got through every step.
 */
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.Services.V20.Pedidos.Extensoes;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ComumPedidoModels = Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;

namespace Consumer.Services.V20.Pedidos
{

    public partial class VendaHubService
    {

        /// <summary>
        ///     Realiza o processamento do pedido com origem mobile, identificando os pedidos pelas tags <see cref="ProcessamentoMobileParam.Tags"/>.
        ///     <see cref="ListResponse{T}.Model"/> retorna os códigos dos pedidos que foram processados com sucesso.
        /// </summary>
        /// <param name="param">Informações do processamento mobile</param>
        public ListResponse<int> ProcessarPedidosMobilePorTag([NotNull] ProcessamentoMobileParam param)
        {
            IUnitOptions? options = null;
            // Collects only the codes of orders that finished every step. It becomes the Model of
            // the success response.
            List<int> codigosPedidos = new List<int>();
            // Built once and reused for every order. It asks for full item calculation, edit
            // validation and info logs, and sets IniciarTransacao to false for the value update.
            AtualizacaoValorParam pram = new AtualizacaoValorParam()
            {
                OrigemOperacao = param.OrigemOperacao,
                NomeEstacao = param.NomeEstacao,
                InserirMensagemNotificacao = true,
                ValidarEdicao = true,
                IniciarTransacao = false,
                RegistrarLogsInfo = true,
                CalculoItens = new OpcoesCalculoItem() { TipoCalculo = TiposCalculoItem.Completo }
            };
            // The notification message is built once from the request with the AgrupamentoTag
            // change type, and the same message is sent for each order.
            ComumPedidoModels.MensagemNotificacaoParam mensagemNotificacao = param.CriarMensagemNotificacao(AlteracoesPedido.AgrupamentoTag);

            try
            {
                options = UnitUtils.Create(Logger, DbSettings);
                IPedidoService servicoPedido = Factory.CriarPedidoService(options);
                IItemPedidoService servicoItensPedidos = Factory.CriarItemPedidoService(options);
                IComumPedidoService servicoComumPedido = Factory.CriarComumPedidoService(options);


                // The config is read once, so UtilizaSenha decides the password step for the whole
                // batch.
                var config = ConfiguracaoFlyweight.GetPedidoConfig();

                // The batch holds whatever codes the repository returns for param.Quantidade and
                // param.Tags. If none come back, the loop is skipped and an empty successful list
                // is returned.
                var pedidos = options.Unit.Pedido.ListarCodigosMobilePorTag(param.Quantidade, param.Tags);

                foreach (var codPedido in pedidos)
                {
                    Logger.WriteInfo($"Processando pedido: {codPedido}");

                    // Each step calls ThrowWhenFalse. The first failed response ends this order's
                    // work and jumps to the catch blocks below, without stopping the loop.
                    try
                    {
                        // Executa a função auxiliar
                        AtualizarValores(codPedido, pram).ThrowWhenFalse();

                        // A Model of true means some items are still uncalculated.
                        var itensNaoCalculadosResponse = servicoItensPedidos.VerificarItensNaoCalculados(codPedido);
                        itensNaoCalculadosResponse.ThrowWhenFalse();

                        // Se não existirem itens não calculados
                        if (itensNaoCalculadosResponse.Model == false)
                        {
                            // Define o pedido como tag pronto
                            servicoPedido.AtribuirTag(codPedido, "M-P").ThrowWhenFalse();
                        }
                        else
                        {
                            // The order keeps going without the ready tag. It still gets the
                            // notification and the password step, and is still counted as
                            // processed.
                            Logger?.WriteAlert($"Pedido {codPedido}: existem itens não calculados.");
                        }


                        servicoComumPedido.CriarMensagemNotificacao(codPedido, mensagemNotificacao).ThrowWhenFalse();

                        if (config.UtilizaSenha)
                        {
                            // VerificarSenha decides whether this order needs a password. A Model
                            // of true triggers the assignment.
                            var senhaResponse = servicoPedido.VerificarSenha(codPedido);
                            senhaResponse.ThrowWhenFalse();
                            if (senhaResponse.Model)
                            {
                                string? transaction = null;
                                // commit turns true only after AtribuirSenha succeeds. If that
                                // call throws, the finally block rolls back, and the exception
                                // then reaches the per-order catch.
                                bool commit = false;
                                try
                                {
                                    transaction = options.Unit.StartTransaction();

                                    servicoPedido.AtribuirSenha(codPedido).ThrowWhenFalse();
                                    commit = true;

                                }
                                finally
                                {
                                    if (transaction is not null)
                                    {
                                        if (commit)
                                        {
                                            options.Unit.CommitTransaction(transaction);
                                        }
                                        else
                                        {
                                            options.Unit.RollbackTransaction(transaction);
                                        }
                                        // The transaction is closed here before the next order, so
                                        // each order's password is committed or rolled back on its
                                        // own.
                                        transaction = null;
                                    }
                                }
                                
                            }
                            
                        }

                        // This line is reached only when no earlier step for this order threw.
                        codigosPedidos.Add(codPedido);
                    }
                    catch (ResponseException ex)
                    {
                        // ResponseException comes from ThrowWhenFalse and carries the failed
                        // service response, which is logged in full.
                        Logger?.WriteAlert($"Pedido ingorado: {codPedido}");
                        Logger?.WriteResponse(ex.Response);
                    }
                    catch (Exception ex)
                    {
                        Logger?.WriteAlert($"Pedido ingorado: {codPedido}");
                        Logger?.WriteException(ex);
                    }
                }

                // The batch still counts as successful even when some orders were skipped. The
                // caller compares the returned codes against what it sent.
                return new ListResponse<int>(codigosPedidos);
            }
            catch (ResponseException vex)
            {
                // This outer catch covers failures outside the loop, such as creating services or
                // listing the tagged codes. Its error response is converted to a list response.
                Logger?.WriteResponse(vex.Response);
                return vex.Response.ToListResponse<int>();
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ListResponse<int>(ex);
            }
            finally
            {
                // The single unit shared by all orders is disconnected here, on every path.
                options?.Disconnect();
            }
        }
    }
}
