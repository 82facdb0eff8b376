/*
 * Handles the delivery side of an order in the Entity Framework context Db: assigning a courier,
 * loading or creating the DELIVERY row, moving its status, storing an app identifier and checking
 * whether another process changed status or courier. Courier and status changes can spread to all
 * orders of the same delivery group. AtualizarStatusDelivery reaches the other orders by calling
 * itself through ConfirmarAndAlterarOutrosPedidos with saving turned off, which leaves the write
 * to the outer call. Status changes record when each stage was first reached and can post messages
 * to a queue service. Exceptions raised inside the try blocks come back as failed responses.
 */
using Consumer.CommonObjects;
using Consumer.CommonObjects.Responses;
using Consumer.Resources.Services;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.Services.Config;
using Consumer.Services.Infra.Configuracao.API;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Microsoft.Win32;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Data;
using System.Data.Entity;
using System.Collections.Generic;
using System.Security.Policy;
using TS.Componente.Fiscal;
using static CALVONO.Common.Helper;
using Consumer.Services.FilaMensagem;
namespace Consumer.Services.Pedido
{
	public partial class PedidoService : ServiceContext
    {

        /// <summary>
        /// Changes the courier (CODIGOCOLABORADOR) of an order. If the order's NUMERO is still 0
        /// and it belongs to a delivery group of more than one order, the whole group gets the new
        /// courier, after an optional confirmation callback. App notification failures are gathered
        /// in ErrorMessages rather than failing the call. Nothing is saved when no courier actually
        /// changed.
        /// </summary>
        public ExecutionResponse AlterarEntregador(int codigoPedido, int? codigoEntregador, AlteracaoEntregadorParam param)
        {
            ExecutionResponse resp = null;
            var alterouEntregador = false;
            var alterouGrupoEntregador = false;
            var pedidoSemNumero = false;
            var mensagens = new List<string>();

            try
            {
                // A failed lookup is passed back unchanged as the result.
                var response = this.SelecionarPedido(codigoPedido);

                if (!response.Success)
                {
                    resp = response.ToExecutionResponse();
                    return resp;
                }

                var pedido = response.Model;

                pedidoSemNumero = pedido.NUMERO == 0;
                // The group branch is taken only for orders without a number (NUMERO == 0) whose
                // courier actually changes; numbered orders change alone.
                if (pedidoSemNumero && pedido.CODIGOCOLABORADOR != codigoEntregador)
                {
                    if ((pedido.PEDIDOGRUPOENTREGA != null) && (pedido.PEDIDOGRUPOENTREGA.GRUPOENTREGA.PEDIDOGRUPOENTREGA.Count > 1))
                    {
                        bool resposta = true;
                        // With no callback the answer defaults to yes, so the group is changed
                        // without asking.
                        if (param.PerguntaConfirmacao != null)
                        {
                            resposta = param.PerguntaConfirmacao();
                        }

                        if (!resposta)
                        {
                            resp = new ExecutionResponse(false, Consumer.Resources.Services.PedidoServiceRes.AlteracaoEntregadorCanceladaDevidoNaoConfirmacaoUsuario);
                            return resp;
                        }

                        // Each member of the group gets the new courier, and
                        // GerenciarMudancaEntregadorApp is called for each member. A failure there
                        // is only recorded, so the loop continues and the remaining members are
                        // still changed.
                        pedido.PEDIDOGRUPOENTREGA.GRUPOENTREGA.PEDIDOGRUPOENTREGA.ForEach(pe =>
                        {
                            pe.PEDIDOS.CODIGOCOLABORADOR = codigoEntregador;

                            var respmudancaentregadorapp = GerenciarMudancaEntregadorApp(pe.CODIGOPEDIDO, codigoEntregador);
                            if (!respmudancaentregadorapp.Success)
                            {
                                mensagens.Add(respmudancaentregadorapp.ErrorMessage);
                            }
                        });
                        alterouGrupoEntregador = true;
                    }
                }

                // If the group loop above already set the courier on this same tracked order, this
                // comparison is false and the order is not processed a second time.
                if (pedido.CODIGOCOLABORADOR != codigoEntregador)
                {
                    pedido.CODIGOCOLABORADOR = codigoEntregador;
                    alterouEntregador = true;

                    // The single-order app notification is sent only when the caller asked for it
                    // and the order has no number.
                    if (param.InsereMensagemMudancaEntregador == true)
                    {
                        if (pedidoSemNumero)
                        {
                            var respmudancaentregadorapp = GerenciarMudancaEntregadorApp(codigoPedido, codigoEntregador);
                            if (!respmudancaentregadorapp.Success)
                            {
                                mensagens.Add(respmudancaentregadorapp.ErrorMessage);
                            }
                        }
                    }

                }

                // One SaveChanges writes the order and every group member changed above. When
                // nothing differed, nothing is written and a success with a "no update" message is
                // returned.
                if (alterouEntregador || alterouGrupoEntregador)
                {
                    this.Db.SaveChanges();

                    resp = new ExecutionResponse(true,
                        string.Format(Consumer.Resources.Services.PedidoServiceRes.PedidoAtribuidoParaEntregador,
                        codigoPedido, codigoEntregador));
                }
                else
                {
                    resp = new ExecutionResponse(true, Consumer.Resources.Services.PedidoServiceRes.NenhumaAtualizacaoFoiRealizada);
                }

                // Notification errors are attached on both success branches; the early returns
                // above leave ErrorMessages as the response creates it.
                resp.ErrorMessages = mensagens;
            }
            catch (Exception exc)
            {
                // Any exception, including one from the callback or from SaveChanges, becomes a
                // failed response carrying the innermost exception message.
                resp = new ExecutionResponse(false, exc.GetInnerMostExceptionMessage());
            }

            return resp;
        }

        /// <summary>
        /// Returns the DELIVERY row keyed by the order code. When none exists, it creates and saves
        /// a default row with status "I", delivery type 1, and city and state taken from
        /// clsParametros. An existing row is reloaded from the database, so values cached in the
        /// context do not hide changes made elsewhere.
        /// </summary>
        public SingleResponse<DELIVERY> RetornarDelivery(int codigoPedido, int? codigoCliente)
        {
            SingleResponse<DELIVERY> resp = null;
            try
            {
                var model = this.Db.DELIVERY.Find(codigoPedido);

                if (model is null)
                {
                    model = new DELIVERY();
                    model.NOME = CALVONO.Common.ConstantesPedido.NomeNaoInformado;
                    model.CODIGOPEDIDO = codigoPedido;
                    model.CODIGOCONTATO = null;
                    model.CIDADE = CALVONO.Common.clsParametros.Cidade;
                    model.UF = CALVONO.Common.clsParametros.Uf;
                    model.COMPLEMENTO = "";
                    model.REFERENCIA = "";
                    model.STATUS = "I";
                    model.CODIGOTIPOENTREGA = 1;

                    this.Db.DELIVERY.Add(model);
                    this.Db.SaveChanges();
                }
                else
                {
                    this.Db.Entry(model).Reload();
                }

                // A client is filled in only once: a positive codigoCliente is stored when the row
                // has no contact yet. A null codigoCliente makes the lifted comparison false, and
                // an existing contact is never overwritten.
                if (codigoCliente > 0 && !model.CODIGOCONTATO.HasValue)
                {
                    model.CODIGOCONTATO = codigoCliente;
                    this.Db.SaveChanges();
                }

                resp = new SingleResponse<DELIVERY>(model);
            }
            catch (Exception exc)
            {
                resp = new SingleResponse<DELIVERY>(false, exc.GetInnerMostExceptionMessage());
            }

            return resp;
        }

        public SingleResponse<DELIVERY> SalvarDelivery(DELIVERY modelo)
        {
            SingleResponse<DELIVERY> resp = null;
            try
            {
                // A detached model is attached and marked Modified, so changes made to it before
                // this call are written by the following SaveChanges.
                if (this.Db.Entry(modelo).State == EntityState.Detached)
                {
                    this.Db.DELIVERY.Attach(modelo);
                    this.Db.Entry(modelo).State = EntityState.Modified;
                }

                // For an entity the context already tracks, SaveChanges writes only the properties
                // the context sees as changed.
                this.Db.SaveChanges();

                resp = new SingleResponse<DELIVERY>(modelo);
            }
            catch (Exception exc)
            {
                resp = new SingleResponse<DELIVERY>(false, exc.GetInnerMostExceptionMessage());
            }

            return resp;
        }

        /// <summary>
        /// Sets the delivery status of an order and records when each stage was first reached. The
        /// codes handled are "P" preparing, "A" ready for pickup, "S" out for delivery and "F"
        /// delivered, matching RetornarDescricaoStatusDelivery. When atualizarParam turns off
        /// ExecutarSaveChanges, the changes stay in the context for the caller to save; group
        /// updates use this to batch their writes.
        /// </summary>
        public ExecutionResponse AtualizarStatusDelivery(
            int codigoPedido,
            string status,
            DateTime? momento,
            AtualizarStatusDeliveryParametros atualizarParam = null)
        {
            ExecutionResponse resp;
            String fila = null;

            bool executarSaveChanges = true;
            var atualizouVariosPedidosGrupo = false;
            var alterouStatus = false;
            string mensagem = null;

            // momento is the value that any timestamp set below receives.
            if (!momento.HasValue)
            {
                momento = DateTime.Now;
            }

            try
            {

                if (atualizarParam != null)
                {
                    executarSaveChanges = atualizarParam.ExecutarSaveChanges;
                }

                var response = this.SelecionarDelivery(codigoPedido);

                if (!response.Success)
                {
                    resp = response.ToExecutionResponse();
                    return resp;
                }

                var model = response.Model;

                // These throws land in the catch below and come back as a failed response naming
                // the order.
                if (model == null) { throw new RuleValidationException(string.Format(Consumer.Resources.Services.PedidoServiceRes.DeliveryPedidoNaoLocalizado, codigoPedido)); }
                if (model.PEDIDOS == null) { throw new RuleValidationException(string.Format(Consumer.Resources.Services.PedidoServiceRes.PedidoNaoLocalizado, codigoPedido)); }

                // Only a real status change can spread to the group: the new status "S" calls
                // ConfirmarAndAlterarOutrosPedidos when the order belongs to a group.
                if (model.STATUS != status)
                {
                    alterouStatus = true;
                    model.STATUS = status;

                    if ((model.STATUS == "S") && (model.PEDIDOS.PEDIDOGRUPOENTREGA != null))
                    {
                        atualizouVariosPedidosGrupo = this.ConfirmarAndAlterarOutrosPedidos(model, atualizarParam);

                    }
                }

                // Each status picks a queue and stamps its own time field only while that field is
                // empty, so repeating a status keeps the first time. For example, calling twice
                // with "P" keeps PREPAROINICIADOEM from the first call. The stamp is also applied
                // when the status did not change, as long as the field was empty. Status "I" or
                // any other code leaves fila null and stamps nothing.
                if (model.STATUS == "P")
                {
                    fila = OpcoesFilaEntregador.PedidoEnvio;
                    if (model.PREPAROINICIADOEM == null)
                    {
                        model.PREPAROINICIADOEM = momento;
                    }
                }
                else if (model.STATUS == "A")
                {
                    fila = OpcoesFilaEntregador.PedidoEnvio;
                    if (model.PRONTOPARARETIRADAEM == null)
                    {
                        model.PRONTOPARARETIRADAEM = momento;
                    }
                }
                else if (model.STATUS == "S")
                {
                    fila = OpcoesFilaEntregador.PedidoEnvio;
                    if (model.SAIUENTREGAEM == null)
                    {
                        model.SAIUENTREGAEM = momento;
                    }
                }
                else if (model.STATUS == "F")
                {
                    fila = OpcoesFilaEntregador.PedidoFinalizacao;
                    if (model.ENTREGUEEM == null)
                    {
                        model.ENTREGUEEM = momento;
                    }
                }

                // With saving turned off, the notifications below are still sent before the
                // caller's own SaveChanges runs.
                if (executarSaveChanges)
                {
                    this.Db.SaveChanges();
                }

                var appEntregadorConfig = this.srvConfiguracao.ObterConfiguracoesAppEntregador();

                // Courier app queue messages go out only when the app configuration is active, the
                // delivery type is 1 and InsereMensagemFila is not turned off; a null
                // atualizarParam counts as allowed. Other delivery types are only logged.
                if (fila != null)
                {
                    if (appEntregadorConfig.Model?.Ativo == true)
                    {
                        if (model.CODIGOTIPOENTREGA == 1)
                        {
                            if (atualizarParam == null || atualizarParam.InsereMensagemFila)
                            {
                                var pedidoMudanca = new PedidoMudanca(codigoPedido);

                                if (fila == OpcoesFilaEntregador.PedidoEnvio)
                                {
                                    this.srvFila.ReportarEnvioPedido(pedidoMudanca);
                                }
                                else if (fila == OpcoesFilaEntregador.PedidoFinalizacao)
                                {
                                    this.srvFila.ReportarFinalizacaoPedido(pedidoMudanca);
                                }
                            }
                        }
                        else
                        {
                            string mens = string.Format(Consumer.Resources.Services.PedidoServiceRes.PedidoNaoConfiguradoEntregaEndereco, codigoPedido);
                            Logger?.WriteInfo(mens);
                        }
                    }

                    // The online-order report does not depend on the courier app configuration. It
                    // is sent whenever a queue was chosen and VerificarPedidoOnline accepts the
                    // order's origin code.
                    if (model.PEDIDOS != null && VerificarPedidoOnline(model.PEDIDOS.CODIGOPEDIDOORIGEM))
                    {
                        var filaOnline = new FilaPedidoOnlineMudanca(codigoPedido, TiposMudancaPedidoFila.NovoPedido);

                        this.srvFila.ReportarEnvioPedidoOnline(filaOnline);
                    }
                }
                else if (appEntregadorConfig.Model?.Ativo == true)
                {
                    // When no queue applies and the app is active, the current stamps are logged.
                    // A formatting error is caught here, so it cannot fail the status update.
                    try
                    {
                        mensagem = string.Format("Pedido {0}, status '{1}' não gerou item na fila: (início: {2}), (retirada: {3}), (saída: {4}), (entrega: {5})",
                            codigoPedido, model.STATUS, model.PREPAROINICIADOEM, model.PRONTOPARARETIRADAEM, model.SAIUENTREGAEM, model.ENTREGUEEM);
                        Logger?.WriteInfo(mensagem);
                    }
                    catch (Exception exc)
                    {
                        mensagem = string.Format("Pedido {0}: erro na formatação da mensagem", codigoPedido);
                        Logger?.WriteError(exc, mensagem);
                    }
                }

                // The returned message differs between a real change and a repeated status. A real
                // change gets an extra note when group members were also updated.
                if (alterouStatus)
                {
                    mensagem = string.Format(Consumer.Resources.Services.PedidoServiceRes.PedidoXStatus, codigoPedido, status);
                    if (atualizouVariosPedidosGrupo)
                    {
                        mensagem += "\n\nPor fazer parte de um grupo, os pedidos do grupo também foram atualizados.";
                    }
                }
                else
                {
                    mensagem = string.Format(Consumer.Resources.Services.PedidoServiceRes.StatusPedidoAtualizadoComSucesso, codigoPedido, status);
                }

                Logger?.WriteInfo(mensagem);
                resp = new ExecutionResponse(true, mensagem);
            }
            catch (Exception exc)
            {
                // Failures of group members, thrown by ConfirmarAndAlterarOutrosPedidos, also end
                // here. They are raised before SaveChanges, so this call writes nothing and the
                // changes made so far remain only in the context.
                Logger?.WriteException(exc);
                resp = new ExecutionResponse(exc, string.Format(Consumer.Resources.Services.PedidoServiceRes.ErroAoAtualizarPedido, codigoPedido));
            }

            return resp;
        }

        /// <summary>
        /// Pushes the current status of delivery to every order of its delivery group by calling
        /// AtualizarStatusDelivery for each one. It runs only for groups of more than one order and
        /// only when the caller set ConfirmarAlteracaoGrupo; otherwise it returns false.
        /// </summary>
        private bool ConfirmarAndAlterarOutrosPedidos(DELIVERY delivery, AtualizarStatusDeliveryParametros parametros)
        {
            var retornoAtualizacao = false;
            var grupo = delivery.PEDIDOS.PEDIDOGRUPOENTREGA.GRUPOENTREGA;

            if ((grupo.PEDIDOGRUPOENTREGA.Count > 1) && (parametros?.ConfirmarAlteracaoGrupo != null))
            {
                // The nested parameters turn off saving, so members are written by the outer
                // call's SaveChanges. ConfirmarAlteracaoGrupo is not assigned in this initializer,
                // and it governs whether changed members reach this method again.
                var novosParam = new AtualizarStatusDeliveryParametros()
                {
                    ExecutarSaveChanges = false
                };

                // The loop covers every group entry. A member whose status is already equal counts
                // as a repeat and does not spread further. A member that reports failure stops the
                // loop with an exception, leaving later members untouched.
                foreach (var item in delivery.PEDIDOS.PEDIDOGRUPOENTREGA.GRUPOENTREGA.PEDIDOGRUPOENTREGA)
                {
                    if (!this.AtualizarStatusDelivery(item.CODIGOPEDIDO, delivery.STATUS, null, novosParam).Success)
                    {
                        throw new Exception(string.Format(Consumer.Resources.Services.PedidoServiceRes.ImpossivelAlterarStatusPedido, item.CODIGOPEDIDO));
                    }

                    // True once any member has been updated, which adds the group note to the
                    // outer message.
                    retornoAtualizacao = true;
                }
            }

            return retornoAtualizacao;
        }

        /// <summary>
        /// Stores the delivery app's integration identifier in IDENTIFICADORAPP and saves at once.
        /// A missing DELIVERY row becomes a failed response through the ResponseException caught
        /// below.
        /// </summary>
        public ExecutionResponse AtribuirIdSmartDelivery(int codigoPedido, string idIntegracao)
        {
            ExecutionResponse executionResponse = null;
            var deliveryRes = this.SelecionarDelivery(codigoPedido);

            if (!deliveryRes.Success)
            {
                executionResponse = deliveryRes.ToExecutionResponse();
                return executionResponse;
            }

            var delivery = deliveryRes.Model;
            try
            {

                if (delivery is null)
                {
                    throw new ResponseException(string.Format(Consumer.Resources.Services.PedidoServiceRes.DeliveryPedidoNaoLocalizado, codigoPedido));
                }

                delivery.IDENTIFICADORAPP = idIntegracao;
                this.Db.SaveChanges();
                executionResponse = new ExecutionResponse(true, string.Format(Consumer.Resources.Services.PedidoServiceRes.DeliveryPedidoAtualizadoComIdentificador, codigoPedido, idIntegracao));
            }
            catch (Exception exc)
            {
                executionResponse = new ExecutionResponse(exc, string.Format(Consumer.Resources.Services.PedidoServiceRes.ErroAoAtribuirIDPedido, codigoPedido));
            }

            return executionResponse;
        }

        /// <summary>
        /// Maps a status code to its display text; null or any unknown code gives "Nenhum".
        /// </summary>
        private string RetornarDescricaoStatusDelivery(string status)
        {
            String retorno = "Nenhum";
            switch (status)
            {
                case "I":
                    retorno = "Aberto";
                    break;
                case "P":
                    retorno = "Em Preparo";
                    break;
                case "A":
                    retorno = "Pronto / Para Retirar";
                    break;
                case "S":
                    retorno = "Saiu para Entrega";
                    break;
                case "F":
                    retorno = "Finalizado / Entregue";
                    break;
            }

            return retorno;
        }

        /// <summary>
        /// Checks whether the stored delivery status still equals statusDeliveryOriginal, the value
        /// the caller last saw. Find can return the copy already cached in the context, so Reload
        /// fetches the current row first. When the two match, an unfilled question is returned.
        /// Otherwise the question carries the stored status and a message with its description for
        /// the caller to show.
        /// </summary>
        public SingleResponse<PerguntaVerificacaoOriginal<string>> VerificarAlteracaoStatus(int codPedido, string statusDeliveryOriginal)
        {
            SingleResponse<PerguntaVerificacaoOriginal<string>> resp;
            try
            {
                var pedido = this.Db.DELIVERY.Find(codPedido);

                if (pedido == null)
                {
                    throw new ResponseException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                this.Db.Entry(pedido).Reload();
                var pergunta = new PerguntaVerificacaoOriginal<string>();

                if (pedido.STATUS == statusDeliveryOriginal)
                {
                    resp = new SingleResponse<PerguntaVerificacaoOriginal<string>>(pergunta);
                    return resp;
                }

                var descricaoStatus = this.RetornarDescricaoStatusDelivery(pedido.STATUS);
                pergunta.ValorArmazenado = pedido.STATUS;
                pergunta.ExibirPergunta = true;
                pergunta.MensagemPergunta =
                    string.Format(Consumer.Resources.Services.PedidoServiceRes.PedidoComStatusAtualizadoPorOutroProcesso,
                                    codPedido, descricaoStatus);

                resp = new SingleResponse<PerguntaVerificacaoOriginal<string>>(pergunta);
            }
            catch (Exception exc)
            {
                resp = new SingleResponse<PerguntaVerificacaoOriginal<string>>(exc);
            }
            return resp;
        }

        /// <summary>
        /// Runs the same check for the order's courier. A question is built only when the stored
        /// courier is set and differs from codEntregadorOriginal, so a courier cleared by another
        /// process raises no question. The message names the courier through its CONTATOS record.
        /// </summary>
        public SingleResponse<PerguntaVerificacaoOriginal<int?>> VerificarAlteracaoEntregador(
            int codPedido,
            int? codEntregadorOriginal)
        {
            SingleResponse<PerguntaVerificacaoOriginal<int?>> resp;
            try
            {
                var pedido = this.Db.PEDIDOS.Find(codPedido);

                if (pedido == null)
                {
                    throw new ResponseException(string.Format(PadraoRes.NaoLocalizado, codPedido));
                }

                this.Db.Entry(pedido).Reload();

                var pergunta = new PerguntaVerificacaoOriginal<int?>();

                if (pedido.CODIGOCOLABORADOR.HasValue && (pedido.CODIGOCOLABORADOR != codEntregadorOriginal))
                {
                    var descricaoEntregador = "N/D";

                    if (pedido.CODIGOCOLABORADOR.HasValue)
                    {
                        descricaoEntregador = this.Db.CONTATOS.Find(pedido.CODIGOCOLABORADOR).NOME;
                    }

                    pergunta.ValorArmazenado = pedido.CODIGOCOLABORADOR;
                    pergunta.ExibirPergunta = true;
                    pergunta.MensagemPergunta =
                        string.Format(Consumer.Resources.Services.PedidoServiceRes.PedidoComEntregadorAtualizadoPorOutroProcesso,
                                        codPedido, descricaoEntregador);
                }

                resp = new SingleResponse<PerguntaVerificacaoOriginal<int?>>(pergunta);
            }
            catch (Exception exc)
            {
                resp = new SingleResponse<PerguntaVerificacaoOriginal<int?>>(exc);
            }
            return resp;
        }
    }
}
