/*
 * Extension methods on the message queue service that put order-change events on the agent queue.
 * Each method builds a small model around the order code, serializes it to JSON with Json.NET into
 * a NovaMensagemDto, and passes it to InserirMensagem. Each method picks a fixed queue option,
 * except InserirPedidoStatus, which chooses one from a status letter. Errors are caught rather
 * than thrown. A ResponseException is logged and its response returned. Any other exception is
 * logged and turned into a failure response. No state is shared between calls.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Newtonsoft.Json;
using System;

namespace Consumer.Services.V20.Geral.Extensions
{
    public static class FilaMensagemAgentExtensions
    {
        /// <summary>
        /// Queues the order under the PedidoEnvio option with the Agent tag and returns
        /// InserirMensagem's response unchanged, so a failed insert that does not throw comes back
        /// as a plain failure response.
        /// </summary>
        public static IExecutionResponse InserirPedidoEnvio(this IFilaMensagemService self, int codPedido)
        {
            try
            {
                var model = new FilaPedidoMudanca(codPedido);
                var msgDto = new NovaMensagemDto(OpcoesFilaEntregador.PedidoEnvio, FilaTags.Agent);
                msgDto.Mensagem = JsonConvert.SerializeObject(model);

                return self.InserirMensagem(msgDto);
            }
            catch (ResponseException ex)
            {
                // The null-conditional only skips logging: with a null self, the InserirMensagem
                // call above throws NullReferenceException, which lands in the general catch and
                // comes back as an ExecutionResponse with nothing written to the log.
                self?.WriteResponse(ex.Response);
                return ex.Response;
            }
            catch (Exception ex)
            {
                self?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Same steps as InserirPedidoEnvio; only the queue option differs (PedidoEntregador).
        /// </summary>
        public static IExecutionResponse InserirPedidoEntregador(this IFilaMensagemService self, int codPedido)
        {
            try
            {
                var model = new FilaPedidoMudanca(codPedido);
                var msgDto = new NovaMensagemDto(OpcoesFilaEntregador.PedidoEntregador, FilaTags.Agent);
                msgDto.Mensagem = JsonConvert.SerializeObject(model);

                return self.InserirMensagem(msgDto);
            }
            catch (ResponseException ex)
            {
                self?.WriteResponse(ex.Response);
                return ex.Response;
            }
            catch (Exception ex)
            {
                self?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Same steps as InserirPedidoEnvio, using the PedidoFinalizacao option.
        /// </summary>
        public static IExecutionResponse InserirPedidoFinalizacao(this IFilaMensagemService self, int codPedido)
        {
            try
            {
                var model = new FilaPedidoMudanca(codPedido);
                var msgDto = new NovaMensagemDto(OpcoesFilaEntregador.PedidoFinalizacao, FilaTags.Agent);
                msgDto.Mensagem = JsonConvert.SerializeObject(model);

                return self.InserirMensagem(msgDto);
            }
            catch (ResponseException ex)
            {
                self?.WriteResponse(ex.Response);
                return ex.Response;
            }
            catch (Exception ex)
            {
                self?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Same steps as InserirPedidoEnvio, using the PedidoCancelado option.
        /// </summary>
        public static IExecutionResponse InserirPedidoCancelamento(this IFilaMensagemService self, int codPedido)
        {
            try
            {
                var model = new FilaPedidoMudanca(codPedido);
                var msgDto = new NovaMensagemDto(OpcoesFilaEntregador.PedidoCancelado, FilaTags.Agent);
                msgDto.Mensagem = JsonConvert.SerializeObject(model);

                return self.InserirMensagem(msgDto);
            }
            catch (ResponseException ex)
            {
                self?.WriteResponse(ex.Response);
                return ex.Response;
            }
            catch (Exception ex)
            {
                self?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        /// <summary>
        /// Chooses the queue option from a one-letter status. "P", "A" and "S" all map to
        /// PedidoEnvio, and "F" maps to PedidoFinalizacao. The comparison is ordinal and
        /// case-sensitive, so "p", null or any other value queues nothing. Model reports whether a
        /// message was actually queued.
        /// </summary>
        public static SingleResponse<bool> InserirPedidoStatus(this IFilaMensagemService self, int codPedido, string status)
        {
            string opcaoFila = null;

            try
            {
                if (status == "P")
                    opcaoFila = OpcoesFilaEntregador.PedidoEnvio;

                if (status == "A")
                    opcaoFila = OpcoesFilaEntregador.PedidoEnvio;

                if (status == "S")
                    opcaoFila = OpcoesFilaEntregador.PedidoEnvio;

                if (status == "F")
                    opcaoFila = OpcoesFilaEntregador.PedidoFinalizacao;

                // An unmatched status is not an error: it is logged as info and returns success
                // with Model false. For example, order 42 with status "X" gives the message
                // "Pedido 42, status 'X' não gerou item na fila".
                if (opcaoFila == null)
                {
                    var mensagem = string.Format("Pedido {0}, status '{1}' não gerou item na fila", codPedido, status);
                    self?.WriteInfo(mensagem);
                    return new SingleResponse<bool>(true, mensagem) { Model = false };
                }

                var model = new FilaPedidoMudanca(codPedido);
                var msgDto = new NovaMensagemDto(opcaoFila, FilaTags.Agent);
                msgDto.Mensagem = JsonConvert.SerializeObject(model);

                // A failed insert throws its response, so Model is true only once the message is
                // queued.
                self.InserirMensagem(msgDto).ThrowWhenFalse();
                return new SingleResponse<bool>() { Model = true };
            }
            catch (ResponseException ex)
            {
                self?.WriteResponse(ex.Response);
                // The thrown response is converted so the caller still gets the
                // SingleResponse<bool> return type.
                return ex.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                // Unlike the other methods, the exception itself is not returned. Only a failure
                // response carrying the order code and status text is, and the exception goes to
                // the log alone.
                var mensagem = string.Format("Erro ao reportar pedido por status: {0} - '{1}'", codPedido, status);
                self?.WriteError(ex, mensagem);
                return new SingleResponse<bool>(false, mensagem);
            }
        }

        /// <summary>
        /// Uses the online-order model tagged with change type Envio and the online-order Envio
        /// queue option. The result of InserirMensagem is returned as is.
        /// </summary>
        public static IExecutionResponse ReportarEnvioPedidoOnline(this IFilaMensagemService self, int codPedido)
        {
            try
            {
                var model = new FilaPedidoOnlineMudanca(codPedido, TiposMudancaPedidoFila.Envio);
                var msgDto = new NovaMensagemDto(OpcoesFilaPedidoOnline.Envio, FilaTags.Agent)
                {
                    Mensagem = JsonConvert.SerializeObject(model),
                };

                return self.InserirMensagem(msgDto);
            }
            catch (ResponseException ex)
            {
                self?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                var mensagem = string.Format("Erro ao reportar pedido do pedido online: {0}", codPedido);
                self?.WriteError(ex, mensagem);
                return new ExecutionResponse(false, mensagem);
            }
        }
        /// <summary>
        /// The queue option is always Finalizacao, whatever tipo is given. Both tipo and motivo
        /// travel only inside the serialized model, so the consumer tells the kinds of finalization
        /// apart from the JSON.
        /// </summary>
        public static IExecutionResponse ReportarFinalizacaoPedidoOnline(this IFilaMensagemService self, int codPedido, TiposMudancaPedidoFila tipo, string motivo)
        {
            try
            {
                var model = new FilaPedidoOnlineMudanca(codPedido, tipo)
                {
                    Motivo = motivo,
                };
                var msgDto = new NovaMensagemDto(OpcoesFilaPedidoOnline.Finalizacao, FilaTags.Agent)
                {
                    Mensagem = JsonConvert.SerializeObject(model),
                };

                return self.InserirMensagem(msgDto);
            }
            catch (ResponseException ex)
            {
                self?.WriteResponse(ex.Response);
                return ex.Response.ToSingleResponse<bool>();
            }
            catch (Exception ex)
            {
                var mensagem = string.Format("Erro ao reportar pedido do pedido online: {0}", codPedido);
                self?.WriteError(ex, mensagem);
                return new ExecutionResponse(false, mensagem);
            }
        }
    }
}
