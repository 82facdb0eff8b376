/*
 * Builds outgoing chatbot messages for a customer phone: an order confirmation followed by a
 * formatted order summary, an order status update with a footer, and CRM campaign texts whose
 * placeholders are filled with customer data. Every public method wraps its work in try/catch,
 * logs the failure and returns it inside the response instead of throwing. Inicializar must run
 * before any other method, because it creates the text service and the WhatsApp formatter and
 * reads the menu address. Campaign messages and RetornarDados share RetornarDadosInternal, which
 * gathers the contact phone, names, preferred product, last purchase and cashback balance.
 */
using Consumer.Common.Db;
using Consumer.CommonObjects;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.ServiceAbstractions.Services.ChatBots;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.ServiceAbstractions.Services.Crm.Campanhas;
using Consumer.ServiceAbstractions.Services.Crm.Diversos;
using Consumer.ServiceAbstractions.Services.Crm.Filas;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.ServiceAbstractions.Services.Promocoes;
using Consumer.ServiceAbstractions.Services.Promocoes.CampanhaModels;
using Consumer.Services.PedidoOnline.Extensions;
using Consumer.Services.Utils.Formatadores;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using Consumer.Services;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Pedidos;
using WindowsApp.Servicos.WhatsappBot.Models;

namespace Consumer.Services.V20.ChatBots
{
    public class ChatBotMessageService : ServiceUnit, IChatBotMessageService
    {
        private String enderecomd;
        private Consumer.ServiceAbstractions.Services.ChatBots.ITextMessageService srvmessage;
        private FormatadorWhatsApp formatador;

        /// <summary>
        /// Builds the collaborators used by every message method; the menu address is read once
        /// here, so later configuration changes are not seen until the service is initialized
        /// again.
        /// </summary>
        public override void Inicializar()
        {
            base.Inicializar();
            this.srvmessage = new SystemTextMessageService(ChatDataFlyweigth.Merchant, ChatDataFlyweigth.WorkDays);
            this.formatador = new Consumer.Services.Utils.Formatadores.FormatadorWhatsApp();

            MeldaNiaConfig cfgmd = ConfiguracaoFlyweight.GetMeldaNiaConfig(false);
            this.enderecomd = cfgmd.Endereco.RetornarUrlMeldaNia();
        }

        public ListResponse<MessageBotInfo> CriarMensagensConfirmacao(FilaPedidoConfirmacao mensagem)
        {
            try
            {
                // The contact is found through the order code, not a customer code; a missing
                // contact goes to the DBKeyNotFoundException handler, which logs it as an error
                // rather than an exception.
                var contato = Options.Unit.Contato.SelecionarPorPedido(mensagem.CodigoPedido);
                if (contato == null)
                    DBKeyNotFoundException.Throw("Cliente-Pedido", mensagem.CodigoPedido);

                var telefone = contato.FONEPRINCIPAL.SelecionarApenasNumeros();
                // Keeps only the text before the first space, so "Maria da Silva" becomes "Maria";
                // a null NOME gives a null name.
                var nome = contato.NOME?.Split(' ')[0];
                var mensagemSaida = this.srvmessage.CreateConfirmationMessage(nome);

                // Two separate messages are added for the same phone: first the confirmation
                // greeting, then the formatted order summary.
                var queue = new MessageQueueService(telefone);
                queue.AddMessage(mensagemSaida);

                //Venda Hub
                var srvVenda = SrvFactory.CriarVendaHubService();
                var resumo = srvVenda.SelecionarResumoImpressao(mensagem.CodigoPedido);
                resumo.ThrowWhenFalse();

                // The print summary of the order is turned into WhatsApp text; if either the
                // summary or the formatting reports failure, the confirmation message already
                // queued is not returned.
                var formatado = formatador.Formatar(resumo.Model);
                formatado.ThrowWhenFalse();

                mensagemSaida = formatado.Model;
                queue.AddMessage(mensagemSaida);


                return new ListResponse<MessageBotInfo>(queue.GetList());
            }
            catch (ResponseException ex)
            {
                this.Logger?.WriteResponse(ex.Response);
                return ex.Response.ToListResponse<MessageBotInfo>();
            }
            catch (DBKeyNotFoundException ex)
            {
                this.Logger?.WriteError(ex.Message);
                return new ListResponse<MessageBotInfo>(ex);
            }
            catch (Exception ex)
            {
                this.Logger?.WriteException(ex);
                return new ListResponse<MessageBotInfo>(ex);
            }
        }

        public ListResponse<MessageBotInfo> CriarMensagensStatus(FilaPedidoStatus mensagem)
        {
            try
            {
                var contato = Options.Unit.Contato.SelecionarPorPedido(mensagem.CodigoPedido);
                if (contato == null)
                    DBKeyNotFoundException.Throw("Cliente-Pedido", mensagem.CodigoPedido);

                // Besides the contact, the order must also have a MeldaNia order record, or the
                // method fails with a not-found error.
                var pedidoMd = Options.Unit.MeldaNiaPedido.SelecionarPedido(mensagem.CodigoPedido);
                if (pedidoMd == null)
                    DBKeyNotFoundException.Throw("MeldaNiaPedido", mensagem.CodigoPedido);

                var telefone = contato.FONEPRINCIPAL.SelecionarApenasNumeros();
                var nome = contato.NOME?.Split(' ')[0];
                // A null or empty order GUID becomes Guid.Empty; a non-empty value that is not a
                // valid GUID makes Guid.Parse throw a FormatException, which ends in the generic
                // handler.
                var guid = !String.IsNullOrEmpty(pedidoMd.GUIDPEDIDOMELDANIA) ? Guid.Parse(pedidoMd.GUIDPEDIDOMELDANIA) : Guid.Empty;

                var queue = new MessageQueueService(telefone);
                // The status text and the footer are joined into one message, with two line breaks
                // between them leaving a blank line.
                var builder = new StringBuilder();

                var mensagemSaida = this.srvmessage.CreateStatusMessage(guid, mensagem.Status, nome);
                builder.Append(mensagemSaida);
                builder.Append(System.Environment.NewLine);
                builder.Append(System.Environment.NewLine);

                mensagemSaida = SystemTextMessageService.CreateFooterMessage();
                builder.Append(mensagemSaida);

                mensagemSaida = builder.ToString();
                queue.AddMessage(mensagemSaida);

                return new ListResponse<MessageBotInfo>(queue.GetList());
            }
            catch (DBKeyNotFoundException ex)
            {
                this.Logger?.WriteError(ex.Message);
                return new ListResponse<MessageBotInfo>(ex);
            }
            catch (Exception ex)
            {
                this.Logger?.WriteException(ex);
                return new ListResponse<MessageBotInfo>(ex);
            }
        }

        /// <summary>
        /// Returns the first entry that ValidarCelular accepts, checking in array order; if none
        /// passes, returns the first non-null, non-empty entry, and null when every entry is null
        /// or empty.
        /// </summary>
        private String SelecionarPrimeiroCelular(String[] telefones)
        {
            var primeiro = null as String;
            foreach (String tel in telefones)
            {
                bool vcel = tel.ValidarCelular();
                if (vcel)
                {
                    primeiro = tel;
                    break;
                }
            }

            if (primeiro == null)
            {
                // Caso nao encontre nenhum celular no cadastro de cliente, retorna o primeiro não vazio.
                primeiro = telefones.Where(r => !String.IsNullOrEmpty(r)).FirstOrDefault();
            }

            return primeiro;
        }

        private DadosMensagem RetornarDadosInternal(int codCliente)
        {
            var retorno = new DadosMensagem();

            var cliente = Options.Unit.Contato.SelecionarCliente(codCliente, true);
            if (cliente == null)
                DBKeyNotFoundException.Throw("Cliente", codCliente);

            // The main phone is listed before the mobile field, so it wins whenever it is accepted
            // as a mobile number.
            String[] telefones = new String[] { cliente.FONEPRINCIPAL, cliente.FONECELULAR };
            retorno.Telefone = this.SelecionarPrimeiroCelular(telefones);

            // A null result means both phone fields were null or empty; this is reported as a rule
            // violation, not a not-found error.
            if (retorno.Telefone == null)
            {
                throw new RuleValidationException($"Cliente {cliente.CODIGO} com número de celular vazio.");
            }

            retorno.NomeCliente = cliente.NOME;
            retorno.PrimeiroNome= cliente.NOME?.Split(' ')[0];
            // Defaults are set first so a customer with no CRM record still gets a complete model:
            // undefined product, no last purchase, zero cashback.
            retorno.ProdutoPreferido = Siglas.NaoDefinido;
            retorno.UltimaCompra = null;
            retorno.LinkCardapio = this.enderecomd;
            retorno.SaldoCashBackConsumer = decimal.Zero;

            var crm= Options.Unit.CrmCliente.Find(codCliente);
            if (crm != null)
            {
                retorno.UltimaCompra = crm.ULTIMOPEDIDOEM;
            }
            // Produto Preferido
            if (crm != null && crm.CODIGOPRODUTODETALHEPREFERIDO.HasValue)
            {
                // The product detail lookup result is used without a null check; if it returns
                // null, reading NomeExtendido throws NullReferenceException.
                var det = Options.Unit.ProdutoDetalhe.Selecionar(crm.CODIGOPRODUTODETALHEPREFERIDO.Value);
                retorno.ProdutoPreferido = det.NomeExtendido;
            }

            // Saldo Cashback Consumer
            var srvCampanha = SrvFactory.CriarCampanhaService();
            var resumoPontos = srvCampanha.SelecionarResumosPorTipo(codCliente, TiposCampanhaFidelidade.PontosFidelidade);
            resumoPontos.ThrowWhenFalse();

            var lista = resumoPontos.Model;
            // Only the first loyalty-points summary is used; a null or empty list leaves the
            // balance at zero.
            var prog = lista?.FirstOrDefault();
            if (prog != null)
            {
                retorno.SaldoCashBackConsumer = prog.Saldo;
            }
            

            return retorno;
        }

        /// <summary>
        /// Public wrapper around RetornarDadosInternal: not-found cases are logged as errors, and
        /// anything else, including the rule violation for a missing phone, is logged as an
        /// exception.
        /// </summary>
        public SingleResponse<DadosMensagem> RetornarDados(int codCliente)
        {
            try
            {
                var model = this.RetornarDadosInternal(codCliente);
                return new SingleResponse<DadosMensagem>(model);
            }
            catch (DBKeyNotFoundException ex)
            {
                this.Logger?.WriteError(ex.Message);
                return new SingleResponse<DadosMensagem>(ex);
            }
            catch (Exception ex)
            {
                this.Logger?.WriteException(ex);
                return new SingleResponse<DadosMensagem>(ex);
            }
        }

        /// <summary>
        /// Replaces each dictionary key in turn throughout the text: with key "NAME" and value
        /// "Ana", "Hi NAME" becomes "Hi Ana". Replacements run in enumeration order, so a value
        /// that contains a later key is replaced again, and a null value removes the key from the
        /// text.
        /// </summary>
        private string FormatarMensagem(string mensagem, Dictionary<String, String> variaveis)
        {
            var mformatada = mensagem;
            foreach (var item in variaveis)
            {
                mformatada = mformatada.Replace(item.Key, item.Value);
            }
            return mformatada;
        }

        public ListResponse<MessageBotInfo> CriarMensagemCrmCampanha(InfoCrmMensagemCampanha mensagem)
        {
            ListResponse<MessageBotInfo> resposta;
            try
            {
                // Customer data is loaded before the campaign is read, so a missing customer or
                // phone is reported even when the campaign code is also invalid.
                var dados= this.RetornarDadosInternal(mensagem.CodigoCliente);

                var valores = new Dictionary<String, String>()
                {
                    { CampanhaVariaveis.NomeCliente, dados.NomeCliente },
                    { CampanhaVariaveis.PrimeiroNome, dados.PrimeiroNome },
                    { CampanhaVariaveis.ProdutoPreferido, dados.ProdutoPreferido},
                    { CampanhaVariaveis.UltimaCompra, dados.UltimaCompra.ToStringBrDate("/", Siglas.NaoDefinido) },
                    { CampanhaVariaveis.LinkCardapio, dados.LinkCardapio },
                    { CampanhaVariaveis.SaldoCashbackConsumer, dados.SaldoCashBackConsumer.ConverterComCasasDecimaisBr() }
                };

                // The order code placeholder is added only when an order code is present, so a
                // campaign text that uses it keeps the raw key when no order is given.
                if (mensagem.CodigoPedido.HasValue)
                {
                    valores.Add(CampanhaVariaveis.CodigoPedido, mensagem.CodigoPedido.ToString());
                }

                var queue = new MessageQueueService(dados.Telefone);

                // Mensagem crm campanha
                var campanha = Options.Unit.CrmCampanha.Find(mensagem.CodigoCampanha);
                if (campanha == null)
                    DBKeyNotFoundException.Throw("CRMCampanha", mensagem.CodigoCampanha);

                var mensagemFormatada = this.FormatarMensagem(campanha.MENSAGEM, valores);

                // The final message is the filled campaign text, a blank line, the footer, another
                // blank line and the exit text, all sent as one message.
                var builder = new StringBuilder(mensagemFormatada);
                builder.Append(System.Environment.NewLine);
                builder.Append(System.Environment.NewLine);

                mensagemFormatada = SystemTextMessageService.CreateFooterMessage();
                builder.Append(mensagemFormatada);
                builder.Append(System.Environment.NewLine);
                builder.Append(System.Environment.NewLine);

                mensagemFormatada = SystemTextMessageService.CreateExitMessage();
                builder.Append(mensagemFormatada);

                mensagemFormatada = builder.ToString();

                queue.AddMessage(mensagemFormatada);

                resposta = new ListResponse<MessageBotInfo>(queue.GetList());
            }
            catch (DBKeyNotFoundException ex)
            {
                this.Logger?.WriteError(ex.Message);
                resposta = new ListResponse<MessageBotInfo>(ex);
            }
            catch (RuleValidationException ex)
            {
                this.Logger?.WriteError(ex.Message);
                resposta = new ListResponse<MessageBotInfo>(ex);
            }
            catch (NullReferenceException ex)
            {
                this.Logger?.WriteException(ex);
                resposta = new ListResponse<MessageBotInfo>(ex);
            }
            catch (Exception ex)
            {
                this.Logger?.WriteException(ex);
                resposta = new ListResponse<MessageBotInfo>(ex);
            }

            // Any failure is logged once more as an alert carrying the customer code, on top of
            // the log written in the catch block.
            if (!resposta.Success)
            {
                this.Logger?.WriteAlert($"Ocorreu um erro ao selecionar os dados do cliente: {mensagem.CodigoCliente}");
            }

            return resposta;
        }
    }
}
