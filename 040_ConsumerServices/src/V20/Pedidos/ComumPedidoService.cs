/*
 * Builds queue messages for orders, hands them to the message queue service, and sets up the
 * services that the queue methods in the other part of this class use. Most Criar methods fill a
 * NovaMensagemDto with a FilaTags tag and a name, store the payload as Json.NET text, and return
 * whatever InserirMensagem returns. The CRM variant instead passes tag, option and object to an
 * InserirMensagem overload. Exceptions are logged and returned as responses, never rethrown.
 * Inicializar must run before any of these methods, since it is where the service fields are
 * assigned.
 */
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.Core.Json;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.ServiceAbstractions.Services.Credenciais;
using Consumer.ServiceAbstractions.Services.Credenciais.ContatoModels;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.ComumPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Regras;
using Consumer.Services.V20.Geral;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Newtonsoft.Json;
using System;

namespace Consumer.Services.V20.Pedidos
{
    public partial class ComumPedidoService : ServiceUnit, IComumPedidoService
    {
        /// <summary>
        /// These fields are assigned only in Inicializar. Each stays null when SrvFactory is null,
        /// and a later call through it then throws a NullReferenceException, which the generic
        /// catch turns into a failure response.
        /// </summary>
        private IContatoService srvContato;
        private IFilaMensagemService srvFilaMensagem;
        private IValidacaoService srvValidacao;

        public IExecutionResponse CriarMensagemNotificacao(int codPedido, MensagemNotificacaoParam param)
        {
            try
            {
                // Copies the order code and the fields of param into the payload. A null param
                // throws here and comes back as an exception response.
                AlteracaoPedidoInfo 
                    notificacao = new AlteracaoPedidoInfo {
                        Codigo = codPedido,
                        Alteracao = param.Alteracao,
                        Origem = param.OrigemOperacao,
                        NomeEstacao = param.NomeEstacao,
                        Tipo = param.Tipo
                    };

                NovaMensagemDto mensagem = new NovaMensagemDto()
                {
                    Tag = FilaTags.Notificacao,
                    Nome = OpcoesFilaNotificacao.Pedido,
                };

                // The payload is serialized by Json.NET into the Mensagem text, so readers of the
                // queue see the AlteracaoPedidoInfo property names.
                mensagem.Mensagem = JsonConvert.SerializeObject(notificacao);

                return srvFilaMensagem.InserirMensagem(mensagem);
            }
            catch (ResponseException rex)
            {
                Logger?.WriteResponse(rex.Response);
                return rex.Response;
            }
            catch(Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse (ex);
            }
        }

        public IExecutionResponse CriarMensagemProcessamento(ProcessamentoPedidoInfo info)
        {
            try
            {
                // Uses the literal name "Pedido", where the notification and print methods use
                // OpcoesFilaNotificacao.Pedido.
                NovaMensagemDto mensagem = new NovaMensagemDto()
                {
                    Tag = FilaTags.Processamento,
                    Nome = "Pedido",
                };

                mensagem.Mensagem = JsonConvert.SerializeObject(info);

                return srvFilaMensagem.InserirMensagem(mensagem);
            }
            catch (ResponseException rex)
            {
                Logger?.WriteResponse(rex.Response);
                return rex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        public IExecutionResponse CriarMensagemImpressao(ImpressaoPedidoInfo info)
        {
            try
            {
                NovaMensagemDto mensagem = new NovaMensagemDto()
                {
                    Tag = FilaTags.Impressao,
                    Nome = OpcoesFilaNotificacao.Pedido,
                };

                mensagem.Mensagem = JsonConvert.SerializeObject(info);

                return srvFilaMensagem.InserirMensagem(mensagem);
            }
            catch (ResponseException rex)
            {
                Logger?.WriteResponse(rex.Response);
                return rex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        public IExecutionResponse CriarMensagemNovoPedidoCrm(int codPedido)
        {
            try
            {
                var info = new Consumer.ServiceAbstractions.Services.Crm.Filas.InfoCrmNovoPedido()
                {
                    CodigoPedido = codPedido
                };
                // This overload takes the tag, the option and the payload object directly, rather
                // than a prebuilt NovaMensagemDto.
                return srvFilaMensagem.InserirMensagem(FilaTags.Crm, OpcoesFilaCrm.NovoPedido, info);
            }
            catch (ResponseException rex)
            {
                Logger?.WriteResponse(rex.Response);
                return rex.Response;
            }
            catch (Exception ex)
            {
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
        }

        public override void Inicializar()
        {
            // Base initialization runs first, then each service is created from SrvFactory with
            // this service's Options.
            base.Inicializar();

            srvContato = this.SrvFactory?.CriarContatoService(this.Options);
            srvFilaMensagem = this.SrvFactory?.CriarFilaMensagemService(this.Options);
            srvValidacao = this.SrvFactory?.CriarValidacaoService(this.Options);
        }
    }
}
