/*
 * Brings orders from online delivery channels into the local order database and manages the queue
 * they wait in. VerificaInicializarPedidosOnline starts the MeldaNia, iFood, ApiTerceiro and Didi
 * integrations and records on the machine's APPDELIVERYCONFIG row whether ordering is online.
 * AtenderPedido takes a queued MeldaNia or DeliveryHub order, resolves the customer contact and
 * address, creates the local order with its delivery row, payments and items, and confirms it with
 * the provider, calling DesfazerPedidoAndAmarracoes to remove the order when confirmation or the
 * import fails. ExcluirAutomatico, CancelarEntregaDeliveryHub and LimparFilaAsync delete, cancel
 * or clear orders afterwards. The caller assigns Settings, Bloco and the integration services
 * before use, and several failure paths set ContemErros.
 */
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using MeldaNia.Dto;
using Newtonsoft.Json;
using CALVONO.Common;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Consumer.Services.Config;
using Consumer.Services.Estoque;
using Consumer.Services.Pedido;
using Consumer.Services.Extensoes;
using Consumer.Services.V20;
using Consumer.Services.V20.Geral.Extensions;
using Consumer.CommonObjects.Logging;
using Consumer.CommonObjects.Responses;
using Consumer.CommonObjects;
using Consumer.Services.PedidoOnline.Integracoes.Providers;
using Consumer.Services.PedidoOnline.Modelos;
using Consumer.ServiceAbstractions.Services.Promocoes;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Commom;
using Consumer.ServiceAbstractions.Services.PedidosOnline;
using Consumer.ServiceAbstractions.Services.Configuracoes.ConfiguracaoModels;
using Consumer.Resources.Services;
using Consumer.Utils.Extensions.Logging;
using Consumer.Utils.Extensions.Responses;

namespace Consumer.Services.PedidoOnline
{
    /// <summary>
    /// Db, Logger and SrvFactory are not declared here, so they come from ServiceContext. Most
    /// methods open their own ConsumerContext from Settings.Conexao. ExcluirAutomatico and
    /// LimparFilaAsync work on the inherited Db instead, and the table lookup in AtenderPedido
    /// builds a ServiceFactory from Db's connection string.
    /// </summary>
    public class PedidoOnlineService : ServiceContext
    {
        /// <summary>
        /// This is the value of the DeliveryHub order's Indoor.Mode that marks a table order. When
        /// it matches and Indoor.Table parses as an integer, AtenderPedido either joins that
        /// table's open order or opens a new order numbered with the table. No DELIVERY row is
        /// created for such an order.
        /// </summary>
        private const string INDOOR_TABLE = "TABLE";

        #region Propriedades
        /// <summary>
        /// Set to true by the DeliveryHub failure paths of AtenderPedido, by a failed undo in
        /// DesfazerPedidoAndAmarracoes and by a failed ExcluirAutomatico. Nothing in this class
        /// sets it back to false, so a reused instance keeps reporting errors from earlier calls.
        /// </summary>
        public bool ContemErros { get; set; }
        public List<PedidoOnlineViewModel> FilaPedidosAtual { get; set; }
        /// <summary>
        /// Supplies the connection string, the acting user (CodigoUsuario), machine identifiers,
        /// version text and the optional log-writing delegates. The delegates are invoked with ?.
        /// so they may be left null, but Settings itself is dereferenced without a check.
        /// </summary>
        public PedidoOnlineSettings Settings { get; set; }
        /// <summary>
        /// Gives access to the DeliveryHub side. DeliveryHubData is used to look up, resolve and
        /// undo hub orders, while DeliveryHub is used to confirm and cancel them.
        /// </summary>
        public BlocoDH Bloco { get; set; }
        /// <summary>
        /// Each of the four integration services exposes a Ready flag after initialization, and
        /// VerificaInicializarPedidosOnline treats the machine as online when any of them is ready.
        /// MeldaNia is also the client AtenderPedido uses for status reads, confirmation and
        /// payment mapping of MeldaNia orders.
        /// </summary>
        public MeldaNiaIntegracaoService MeldaNia { get; set; }
        /// <summary>
        /// Besides its own start, IFood adds DeliveryHub payments and builds the message for hub
        /// payment methods that could not be mapped, whatever platform the hub order came from.
        /// </summary>
        public IFoodDHIntegracaoService IFood { get; set; }
        public ApiTerceiroDHIntegracaoService ApiTerceiro { get; set; }
        public DidiDHIntegracaoService Didi { get; set; }
        #endregion Propriedades

        #region Construtores
        /// <summary>
        /// Leaves every property unset; the caller fills Settings, Bloco and the integration
        /// services before calling any method.
        /// </summary>
        public PedidoOnlineService()
        {
        }
        #endregion Construtores

        #region Métodos

        #region Inicializar
        /// <summary>
        /// Runs when ordering is switched online or when the consumer starts. It reads this
        /// machine's APPDELIVERYCONFIG row and starts the four integrations in a fixed order:
        /// MeldaNia, iFood, ApiTerceiro, Didi. The outcome is stored in the row's ONLINE column,
        /// and Model is true exactly when ONLINE was set to true. Without a config row it returns
        /// Success false and changes nothing. Initialization errors are gathered into ErrorMessages
        /// rather than thrown.
        /// </summary>
        public async Task<SingleResponse<bool>> VerificaInicializarPedidosOnline(bool verificacaoInicioConsumer)
        {
            // Starts as a failure. Only the branch that sets ONLINE to true turns Success and
            // Model to true, so both the startup skip and the no-integration case return false.
            var result = new SingleResponse<bool>() { Success = false };

            using (var db = new ConsumerContext(Settings.Conexao))
            {
                // The row is looked up by Settings.SerialHDeCPUeMAC. A machine without a row is
                // neither marked online nor offline.
                var conf = db.APPDELIVERYCONFIG.PesquisarPorMaquinaId(Settings.SerialHDeCPUeMAC);
                if (conf != null)
                {
                    // At consumer start the integrations are started only when INICIARONLINE is
                    // set. Otherwise ONLINE is saved as false and none of the services is touched,
                    // so the machine stays offline after a restart.
                    if (verificacaoInicioConsumer && !conf.INICIARONLINE.ToBoolean())
                    {
                        conf.ONLINE = false;
                        db.SaveChanges();
                        return result;
                    }

                    // inicializa meldania
                    var meldania = await MeldaNia.InicializarServicoAsync();
                    // A start counts as a problem in two ways: Success with the service still not
                    // Ready and a non-empty ErrorMessage, or no Success with an exception whose
                    // message is non-empty. Either way the exception and its messages are copied.
                    // Each later integration overwrites result.Exception while ErrorMessages keeps
                    // growing. Example: if MeldaNia and Didi both fail, Exception holds Didi's
                    // error and ErrorMessages holds the messages of both.
                    if (meldania.Success)
                    {
                        if (!MeldaNia.Ready && !string.IsNullOrEmpty(meldania.ErrorMessage))
                        {
                            result.Exception = meldania.Exception;
                            result.ErrorMessages.AddRange(meldania.Exception.Messages());
                        }
                    }
                    else if (meldania.Exception?.Message.Length > 0)
                    {
                        result.Exception = meldania.Exception;
                        result.ErrorMessages.AddRange(meldania.Exception.Messages());
                    }

                    // inicializa iFood
                    var iFoodDelivery = IFood.InicializarServico();
                    // iFood is checked with the same two rules as MeldaNia. Its start is
                    // synchronous, while MeldaNia's is awaited.
                    if (iFoodDelivery.Success)
                    {
                        if (!IFood.Ready && !string.IsNullOrEmpty(iFoodDelivery.ErrorMessage))
                        {
                            result.Exception = iFoodDelivery.Exception;
                            result.ErrorMessages.AddRange(iFoodDelivery.Exception.Messages());
                        }
                    }
                    else if (iFoodDelivery.Exception?.Message.Length > 0)
                    {
                        result.Exception = iFoodDelivery.Exception;
                        result.ErrorMessages.AddRange(iFoodDelivery.Exception.Messages());
                    }

                    // inicializa ApiTerceiro
                    var apiTerceiro = ApiTerceiro.InicializarServico();
                    // ApiTerceiro follows the same rules. The order of the four starts decides
                    // whose exception ends up in result.Exception.
                    if (apiTerceiro.Success)
                    {
                        if (!ApiTerceiro.Ready && !string.IsNullOrEmpty(apiTerceiro.ErrorMessage))
                        {
                            result.Exception = apiTerceiro.Exception;
                            result.ErrorMessages.AddRange(apiTerceiro.Exception.Messages());
                        }
                    }
                    else if (apiTerceiro.Exception?.Message.Length > 0)
                    {
                        result.Exception = apiTerceiro.Exception;
                        result.ErrorMessages.AddRange(apiTerceiro.Exception.Messages());
                    }

                    var didi = Didi.InicializarServico();
                    // Didi starts last, so its exception, when present, is the one left in
                    // result.Exception.
                    if (didi.Success)
                    {
                        if (!Didi.Ready && !string.IsNullOrEmpty(didi.ErrorMessage))
                        {
                            result.Exception = didi.Exception;
                            result.ErrorMessages.AddRange(didi.Exception.Messages());
                        }
                    }
                    else if (didi.Exception?.Message.Length > 0)
                    {
                        result.Exception = didi.Exception;
                        result.ErrorMessages.AddRange(didi.Exception.Messages());
                    }

                    // The machine counts as online when at least one integration ended up Ready,
                    // regardless of errors in the others.
                    var onlineFlag = MeldaNia.Ready || IFood.Ready || ApiTerceiro.Ready || Didi.Ready;

                    // Any returned exception counts here, even one attached to a response whose
                    // Success is true.
                    var exceptionFlag = (meldania.Exception != null ||
                                         iFoodDelivery.Exception != null ||
                                         apiTerceiro.Exception != null ||
                                         didi.Exception != null);

                    // An integration error alone is enough to mark the machine online and return
                    // Model true, so errors are reported alongside an online state. Example: no
                    // integration is Ready but iFood returned an exception; the result is ONLINE
                    // true, Success true, and the iFood messages in ErrorMessages.
                    if (onlineFlag || exceptionFlag)
                    {
                        conf.ONLINE = true;
                        db.SaveChanges();
                        result.Success = true;
                        result.Model = true;
                        return result;
                    }

                    // Reached only when no integration is Ready and none returned an exception.
                    // The row is saved as offline and the result stays a failure.
                    conf.ONLINE = false;
                    db.SaveChanges();
                    return result;
                }
                return result;
            }
        }
        #endregion Inicializar

        #region Remover integração v.1
        /// <summary>
        /// Clears the three iFood v.1 settings: user, password and merchant id. The current values
        /// are written to the Info log first, with the password shown as asterisks when it is set,
        /// so the log keeps the removed user and merchant id. codigoUsuario only goes into those
        /// log entries.
        /// </summary>
        public void RemoveIntegracaoIfoodV1(int codigoUsuario)
        {
            using (var db = new ConsumerContext(Settings.Conexao))
            {
                var configuracaoService = new ConfiguracaoService(Logger, db);
                Logger?.WriteInfo("POS iFood removido (v.1)", codigoUsuario.ToString(), "iFoodUsuario", configuracaoService.RetornarConfiguracao<string>(ParametrosEnum.IfoodUsuario).Model);
                Logger?.WriteInfo("POS iFood removido (v.1)", codigoUsuario.ToString(), "iFoodSenha", string.IsNullOrEmpty(configuracaoService.RetornarConfiguracao<string>(ParametrosEnum.IfoodSenha).Model) ? string.Empty : "******");
                Logger?.WriteInfo("POS iFood removido (v.1)", codigoUsuario.ToString(), "MerchantId", configuracaoService.RetornarConfiguracao<string>(ParametrosEnum.IfoodMerchantId).Model);

                // Clearing comes after all three log lines have read the old values. Reversing the
                // order would log empty strings.
                configuracaoService.Salvar(ParametrosEnum.IfoodUsuario, string.Empty);
                configuracaoService.Salvar(ParametrosEnum.IfoodSenha, string.Empty);
                configuracaoService.Salvar(ParametrosEnum.IfoodMerchantId, string.Empty);
            }
        }
        #endregion Remover integração v.1

        #region Atendimento
        /// <summary>
        /// Turns one queued online order into a local order. The origin picks the branch: MeldaNia
        /// orders are imported from their stored JSON, DeliveryHub orders from the hub JSON and the
        /// hub row, and any other origin returns the view model untouched. Model flags tell the
        /// caller what to do next: AbrirPedido opens the order screen, Entregar marks a delivery,
        /// IntegrarComoMesa marks a table order, and the item lists hold what could not be added.
        /// Refusals come back as ErrorMessages; import failures come back as Success false with
        /// ErrorMessage.
        /// </summary>
        public async Task<SingleResponse<PedidoOnlineAtenderViewModel>> AtenderPedido(PedidoOnlineViewModel pedidoSelecionado, int? codigoCaixa, int codigoUsuario, bool autoImprimirCozinha)
        {
            var atenderViewModel = new SingleResponse<PedidoOnlineAtenderViewModel>();
            atenderViewModel.Model = new PedidoOnlineAtenderViewModel() { PedidoOnline = pedidoSelecionado };

            using (var confNFDb = new ConsumerContext(Settings.Conexao))
            {
                var nfeconfig = new ConfigNFCeService(null, confNFDb).ObterConfigNFCe();
            }

            // This collaborator is recorded on the new order. It is 0 when neither configuration
            // rule below picks one.
            int codVendedorEntregador = 0;

            #region Leitura da configuração para tela de mesa

            PedidoConfig configPedidoFlyweight = ConfiguracaoFlyweight.GetPedidoConfig(false);

            // The default delivery courier takes precedence. If a courier is configured, the
            // logged-in contact is never used, even when the courier turns out to be inactive.
            // Example: courier 12 is configured but inactive, so the value stays 0 rather than
            // falling back to the logged contact.
            if (configPedidoFlyweight.CodigoEntregadorPadraoDelivery != 0)
            {
                var srvContato = SrvFactory.CriarContatoService();
                var retSrvContato = srvContato.VerificarEntregadorAtivo(configPedidoFlyweight.CodigoEntregadorPadraoDelivery);
                // A failed activity check throws before any order work starts. Nothing in this
                // method catches it, so it reaches the caller.
                retSrvContato.ThrowWhenFalse();

                if (retSrvContato.Model)
                    codVendedorEntregador = configPedidoFlyweight.CodigoEntregadorPadraoDelivery;
            }
            else if(configPedidoFlyweight.AtribuiUsuarioNovoPedidoEntregador)
            {
                // Used only when no default courier is configured and the setting assigns new
                // orders to the logged user. The code comes from the global session parameters.
                codVendedorEntregador = CALVONO.Common.clsParametros.CodigoContatoLogado;
            }            

            #endregion Leitura da configuração para tela de mesa

            #region Log

            // atribuir na variável 'conteudo' do método Logger.WriteInfo(...);
            var logPedido = new vmLogPedido();

            #endregion Log

            switch (pedidoSelecionado.OrigemPedido)
            {
                case OrigemPedidoOnline.MeldaNia:
                    {
                        // The queue entry carries the MeldaNia payload as JSON. Its CodigoGuid
                        // addresses the provider, and its Codigo addresses the local
                        // MELDANIAPEDIDO row.
                        var pedidoFromJsonMd = JsonConvert.DeserializeObject<MdPedidoDto>(pedidoSelecionado.Json);

                        #region Validação de ID single
                        // The live status is read from MeldaNia before any local change, so an
                        // order whose state changed since it was queued is caught here. If the
                        // read fails, the user gets a message, the error goes to Md.txt, and
                        // nothing is saved.
                        var meldaniaPedido = await MeldaNia.ObterPedidoStatusMeldaNia(pedidoFromJsonMd.CodigoGuid);
                        if (!meldaniaPedido.Success)
                        {
                            atenderViewModel.ErrorMessages.Add(PedidoOnlineRes.ImpossivelConfirmarStatusDoPedido);
                            Settings.SalvarAppendLogErro?.Invoke("Md.txt", "PedidoOnlineHelper.AtenderPedido.ObterStatus", $"{pedidoFromJsonMd.CodigoGuid}: {meldaniaPedido.ErrorMessage}");
                            return atenderViewModel;
                        }

                        int orderStatusMeldaNia = meldaniaPedido.Model;

                        // Only MeldaNia status 3 may be imported. Any other status is copied onto
                        // the local MELDANIAPEDIDO row and the method returns. If that row already
                        // has a local order, the user is told it was already taken. With status 9
                        // the row is also soft-deleted, which removes it from the queue.
                        if (orderStatusMeldaNia != 3)
                        {
                            // The local row is matched by the numeric MeldaNia code. When no local
                            // row exists, the method returns with no message at all.
                            using (var db = new ConsumerContext(Settings.Conexao))
                            {
                                // Uma variável para pesquisa na tabela MELDANIAPEDIDO (CALVONO.Consumer.Data.Entities)
                                var pedido = db.MELDANIAPEDIDO
                                    .FirstOrDefault(p => p.CODIGOPEDIDOMELDANIA == pedidoFromJsonMd.Codigo);

                                if (pedido != null)
                                {
                                    // A row already linked to a local order is reported as taken,
                                    // with that order's code, whatever the status.
                                    if (pedido.CODIGOPEDIDOCONSUMER != null)
                                    {
                                        atenderViewModel.ErrorMessages.Add(string.Format(PedidoOnlineRes.PedidoJaFoiAtendido, pedido.CODIGOPEDIDOCONSUMER));
                                    }
                                    else
                                    {
                                        atenderViewModel.ErrorMessages.Add(string.Format(PedidoOnlineRes.StatusDoPedidoNaoPermiteAtendimento, MeldaNiaIntegracaoService.RetornaDescricaoStatusMeldaNia(orderStatusMeldaNia)));

                                        if (orderStatusMeldaNia == 9)
                                        {
                                            atenderViewModel.ErrorMessages.Add(PedidoOnlineRes.PedidoSeraRemovidoDaFilaDeAtendimento);
                                            pedido.DATADELETE = DateTime.Now;
                                        }
                                    }

                                    // The provider status and update time are stored for every
                                    // status other than 3, so the queue shows the current state
                                    // even though nothing is imported.
                                    pedido.STATUS = orderStatusMeldaNia.ToString();
                                    pedido.DATAUPDATE = DateTime.Now;

                                    db.SaveChanges();
                                }
                                return atenderViewModel;
                            }
                        }

                        #endregion Validação de ID single

                        #region Mapear e inserir no banco MeldaNia
                        // Everything from here to the confirmation shares this context. Each
                        // SaveChanges commits its own part, so the contact, address and link saved
                        // first are committed independently of the order.
                        using (var db = new ConsumerContext(Settings.Conexao))
                        {
                            var ctx = new PedidoService(null, db);

                            #region Variáveis auxiliares
                            // The row is read again in the import context and checked again. A
                            // missing row returns silently, a soft-deleted row is reported as
                            // cancelled, and a row already linked to a local order is reported as
                            // taken. This prevents a second import of the same order.
                            var meldaniaPedidoDB = db.MELDANIAPEDIDO
                                .FirstOrDefault(p => p.CODIGOPEDIDOMELDANIA == pedidoFromJsonMd.Codigo);

                            if (meldaniaPedidoDB == null)
                            {
                                return atenderViewModel;
                            }
                            if (meldaniaPedidoDB.DATADELETE != null)
                            {
                                atenderViewModel.ErrorMessages.Add(PedidoOnlineRes.PedidoJaCancelado);
                                return atenderViewModel;
                            }
                            if (meldaniaPedidoDB.CODIGOPEDIDOCONSUMER != null)
                            {
                                atenderViewModel.ErrorMessages.Add(PedidoOnlineRes.PedidoSelecionadoJaAtendido);
                                return atenderViewModel;
                            }
                            // Stays null until CriarNovoPedido runs. If an exception comes
                            // earlier, the catch passes null to DesfazerPedidoAndAmarracoes, which
                            // then does nothing.
                            CALVONO.Consumer.Data.Entities.PEDIDOS novoPedido = null;
                            #endregion Variáveis auxiliares

                            try
                            {
                                #region Conversão
                                // The consumer code as text. It keys the CLIENTEINTEGRACAO lookup
                                // and, when not empty, the link created further down.
                                var keyCodigoConsumidor = "" + pedidoFromJsonMd.CodigoConsumidor;

                                string email = pedidoFromJsonMd.MdClienteDto.Email;
                                string telefone = pedidoFromJsonMd.MdClienteDto.Telefone01.FormatarTelefone();
                                CONTATOS contato = null;

                                // Existe amarração do cliente
                                var clienteIntegracao = db.CLIENTEINTEGRACAO.FirstOrDefault(x => x.ORIGEM == "meldania" && x.CODIGOINTEGRACAO == keyCodigoConsumidor && !x.DATADELETE.HasValue);
                                // The contact is chosen in this order: an active link for this
                                // MeldaNia consumer, then the first client with the same email,
                                // then the first with the same formatted phone. A contact found by
                                // email or phone is discarded when it already has an active
                                // MeldaNia link, since that link must belong to another consumer
                                // code. Example: the email matches contact 50, linked to consumer
                                // 777; an order from consumer 888 then gets a new contact.
                                if (clienteIntegracao != null)
                                {
                                    // A linked contact is used as is, even when the email or phone
                                    // of this order would point to a different contact.
                                    contato = clienteIntegracao.CONTATOS;
                                }
                                else
                                {
                                    // Por Email
                                    if (!string.IsNullOrEmpty(email))
                                        contato = db.CONTATOS.RetornarPrimeiroClientePorEmail(email);

                                    // Por Telefone no mesmo tenant
                                    if (!string.IsNullOrEmpty(telefone) && contato == null)
                                        contato = db.CONTATOS.RetornarPrimeiroClientePorTelefone(telefone);

                                    // Existe amarração mas com outro cliente integração, reseta contato
                                    if (contato != null && PossuiCodigoIntegracao(contato.CODIGO, "meldania"))
                                        contato = null;
                                }

                                // Criar contato se não existir
                                if (contato == null)
                                {
                                    // A new contact gets fixed defaults: client/supplier type,
                                    // commission 10, zero balance and credit limit, and sale
                                    // blocking after the limit set to S. Name, documents, phones
                                    // and address are filled in by the steps that follow.
                                    contato = new CONTATOS();

                                    contato.TIPO = TiposContatos.ClienteFornecedor;
                                    contato.COMISSAOCOLABORADOR = 10;
                                    contato.SALDOATUALCONTACORRENTE = 0;
                                    contato.BLOQUEARVENDAAPOSLIMITE = "S";
                                    contato.LIMITECREDITOCONTACORRENTE = 0;
                                    contato.DATAINSERT = DateTime.Now;

                                    // The client origin is matched by its description. When no
                                    // such row exists, the contact is saved without an origin.
                                    var clienteIntegracaoMeldaNia = db.CLIENTEORIGEM.FirstOrDefault(c => c.DESCRICAO == "Integracao MeldaNia");
                                    if (clienteIntegracaoMeldaNia != null)
                                    {
                                        contato.CODIGOCLIENTEORIGEM = clienteIntegracaoMeldaNia.CODIGO;
                                    }

                                    db.CONTATOS.Add(contato);
                                }

                                // Incoming data overwrites the contact only when it is non-blank,
                                // so an order with missing fields keeps what the contact already
                                // had.
                                if (!string.IsNullOrWhiteSpace(pedidoFromJsonMd.MdClienteDto.DocumentoPrincipal))
                                    contato.CNPJOUCPF = pedidoFromJsonMd.MdClienteDto.DocumentoPrincipal;
                                if (!string.IsNullOrWhiteSpace(pedidoFromJsonMd.MdClienteDto.DocumentoSecundario))
                                    contato.RGOUIE = pedidoFromJsonMd.MdClienteDto.DocumentoSecundario;
                                if (!string.IsNullOrWhiteSpace(pedidoFromJsonMd.MdClienteDto.Telefone01.FormatarTelefone()))
                                    contato.FONEPRINCIPAL = pedidoFromJsonMd.MdClienteDto.Telefone01.FormatarTelefone();
                                // The second phone is stored as the mobile only when it differs
                                // from the first after formatting, so the same number does not
                                // land in both columns.
                                if (!string.IsNullOrWhiteSpace(pedidoFromJsonMd.MdClienteDto.Telefone02.FormatarTelefone()) &&
                                    pedidoFromJsonMd.MdClienteDto.Telefone02.FormatarTelefone() != pedidoFromJsonMd.MdClienteDto.Telefone01.FormatarTelefone())
                                    contato.FONECELULAR = pedidoFromJsonMd.MdClienteDto.Telefone02.FormatarTelefone();

                                if (!string.IsNullOrWhiteSpace(pedidoFromJsonMd.MdClienteDto.Nome))
                                    contato.NOME = pedidoFromJsonMd.MdClienteDto.Nome;
                                if (!string.IsNullOrWhiteSpace(pedidoFromJsonMd.MdClienteDto.Email))
                                    contato.EMAIL = pedidoFromJsonMd.MdClienteDto.Email;

                                // A matched contact that had been soft-deleted is restored,
                                // because it is about to receive an order.
                                contato.DATADELETE = null;

                                // The order's delivery address is preferred, with the customer's
                                // main address as the fallback. With neither, the else branch
                                // below substitutes an empty DTO.
                                var meldaniaEnderecos = pedidoFromJsonMd.MdEnderecoEntregaDto ?? pedidoFromJsonMd.MdClienteDto.MdEnderecoPrincipalDto;

                                ENDERECO endereco = null;
                                if (meldaniaEnderecos != null)
                                {
                                    // This is a deferred query over the contact's active
                                    // addresses. It is enumerated by the loop and again by the
                                    // PRINCIPAL check, both before the new address is added, so
                                    // the new address is never counted.
                                    var enderecos = contato.ENDERECOS.Where(w => w.DATADELETE == null);

                                    var found = false;
                                    // Matching ignores case, treats nulls as empty strings, and
                                    // cuts the incoming state to two characters. The first address
                                    // that matches on all six fields, postal code included, is
                                    // refreshed in place instead of duplicated.
                                    foreach (var enderecoLinq in enderecos)
                                    {
                                        // Verifica se endereço já existe no contato mesmo Logradouro, Numero, Bairro, Cidade e UF
                                        if (enderecoLinq.LOGRADOURO.ToStringOrEmptyString().ToLower() == meldaniaEnderecos.EndLogradouro.ToStringOrEmptyString().ToLower() &&
                                            enderecoLinq.NUMERO.ToStringOrEmptyString().ToLower() == meldaniaEnderecos.EndNumero.ToStringOrEmptyString().ToLower() &&
                                            enderecoLinq.BAIRRO.ToStringOrEmptyString().ToLower() == meldaniaEnderecos.EndBairro.ToStringOrEmptyString().ToLower() &&
                                            enderecoLinq.CIDADE.ToStringOrEmptyString().ToLower() == meldaniaEnderecos.EndCidade.ToStringOrEmptyString().ToLower() &&
                                            enderecoLinq.UF.ToStringOrEmptyString().ToLower() == meldaniaEnderecos.EndEstado.ToStringOrEmptyString().ToLower().Truncate(2) &&
                                            enderecoLinq.CEP.ToStringOrEmptyString().ToLower() == meldaniaEnderecos.EndCep.ToStringOrEmptyString().ToLower()
                                            )
                                        {
                                            enderecoLinq.LOGRADOURO = meldaniaEnderecos.EndLogradouro.Truncate(80);
                                            enderecoLinq.NUMERO = meldaniaEnderecos.EndNumero.ToStringOrEmptyString();
                                            enderecoLinq.BAIRRO = meldaniaEnderecos.EndBairro.ToStringOrEmptyString();
                                            enderecoLinq.CEP = meldaniaEnderecos.EndCep.ToStringOrEmptyString();
                                            enderecoLinq.CIDADE = meldaniaEnderecos.EndCidade.ToStringOrEmptyString();
                                            enderecoLinq.UF = meldaniaEnderecos.EndEstado.ToStringOrEmptyString().Truncate(2);

                                            enderecoLinq.COMPLEMENTO = meldaniaEnderecos.EndComplemento.ToStringOrEmptyString().Truncate(150);
                                            enderecoLinq.REFERENCIA = meldaniaEnderecos.EndReferencia.ToStringOrEmptyString().Truncate(250);
                                            if (meldaniaEnderecos.LatManual != null && meldaniaEnderecos.LonManual != null)
                                            {
                                                enderecoLinq.LAT = meldaniaEnderecos.LatManual.ToDoubleOrNull();
                                                enderecoLinq.LON = meldaniaEnderecos.LonManual.ToDoubleOrNull();
                                            }
                                            else
                                            {
                                                enderecoLinq.LAT = meldaniaEnderecos.Lat.ToDoubleOrNull();
                                                enderecoLinq.LON = meldaniaEnderecos.Lon.ToDoubleOrNull();
                                            }

                                            enderecoLinq.DATAUPDATE = DateTime.Now;
                                            found = true;
                                            // The matched address is the one later tied to the fee
                                            // and, for delivery type 1, to the delivery row. The
                                            // loop stops at the first match.
                                            endereco = enderecoLinq;
                                            break;
                                        }
                                    }

                                    if (!found)
                                    {
                                        // No active address matched, so a new one is built. Column
                                        // lengths are enforced by Truncate: street 80, number 10,
                                        // district 60, complement 150, reference 250, state 2.
                                        var endNew = new ENDERECO
                                        {
                                            CODIGOCONTATO = contato.CODIGO,
                                            LOGRADOURO = meldaniaEnderecos.EndLogradouro.ToStringOrEmptyString().Truncate(80),
                                            NUMERO = meldaniaEnderecos.EndNumero.ToStringOrEmptyString().Truncate(10),
                                            BAIRRO = meldaniaEnderecos.EndBairro.ToStringOrEmptyString().Truncate(60),
                                            CEP = meldaniaEnderecos.EndCep.ToStringOrEmptyString(),
                                            CIDADE = meldaniaEnderecos.EndCidade.ToStringOrEmptyString(),
                                            UF = meldaniaEnderecos.EndEstado.ToStringOrEmptyString().Truncate(2),
                                            COMPLEMENTO = meldaniaEnderecos.EndComplemento.ToStringOrEmptyString().Truncate(150),
                                            REFERENCIA = meldaniaEnderecos.EndReferencia.ToStringOrEmptyString().Truncate(250),
                                            DATAINSERT = DateTime.Now

                                        };

                                        if (meldaniaEnderecos.LatManual != null && meldaniaEnderecos.LonManual != null)
                                        {
                                            endNew.LAT = meldaniaEnderecos.LatManual.ToDoubleOrNull();
                                            endNew.LON = meldaniaEnderecos.LonManual.ToDoubleOrNull();
                                        }
                                        else
                                        {
                                            endNew.LAT = meldaniaEnderecos.Lat.ToDoubleOrNull();
                                            endNew.LON = meldaniaEnderecos.Lon.ToDoubleOrNull();
                                        }

                                        // END Padrão
                                        if (enderecos.Any(a => a.PRINCIPAL))
                                        {
                                            // The first active address of a contact becomes its
                                            // principal address, and its fields are also copied
                                            // into the contact's own address columns. Otherwise
                                            // the new address is a secondary one, described as
                                            // coming from MeldaNia.
                                            endNew.PRINCIPAL = false;
                                            endNew.DESCRICAO = $"Outros - MeldaNia";
                                        }
                                        else
                                        {
                                            endNew.PRINCIPAL = true;
                                            endNew.DESCRICAO = $"Principal";

                                            contato.ENDERECO = endNew.LOGRADOURO.ToStringOrEmptyString().Truncate(80);
                                            contato.NUMERO = endNew.NUMERO.ToStringOrEmptyString().Truncate(10);
                                            contato.BAIRRO = endNew.BAIRRO.ToStringOrEmptyString().Truncate(60);
                                            contato.CEP = endNew.CEP.ToStringOrEmptyString();
                                            contato.CIDADE = endNew.CIDADE.ToStringOrEmptyString();
                                            contato.COMPLEMENTO = endNew.COMPLEMENTO.ToStringOrEmptyString().Truncate(150);
                                            contato.REFERENCIA = endNew.REFERENCIA.ToStringOrEmptyString().Truncate(250);
                                            contato.UF = endNew.UF.ToStringOrEmptyString().Truncate(2);
                                            contato.LAT = endNew.LAT;
                                            contato.LON = endNew.LON;
                                        }

                                        contato.ENDERECOS.Add(endNew);
                                        endereco = endNew;
                                    }
                                }
                                else
                                {
                                    // Without any address, an empty DTO is used, so the delivery
                                    // fields read below have an object to read from.
                                    meldaniaEnderecos = new MdEnderecoEntregaDto();
                                }

                                // The delivery fee is linked to the address only when both the fee
                                // row and an address exist. A positive fee code that cannot be
                                // linked adds a warning but does not stop the import. A fee code
                                // of 0 stays silent.
                                var taxadeliverydb = db.TAXAENTREGA.Find(pedidoFromJsonMd.CodigoTaxaEntrega);
                                if (taxadeliverydb != null && endereco != null)
                                {
                                    endereco.CODIGOTAXAENTREGA = pedidoFromJsonMd.CodigoTaxaEntrega;
                                }
                                else if (pedidoFromJsonMd.CodigoTaxaEntrega > 0)
                                {
                                    atenderViewModel.ErrorMessages.Add("Taxa não integrada! Verifique as taxas de entrega cadastradas e publique novamente seu cardápio.");
                                }

                                // The MeldaNia consumer link is created only once. Later orders
                                // from the same consumer reach the contact directly through the
                                // link.
                                if (clienteIntegracao == null && keyCodigoConsumidor != "")
                                {
                                    clienteIntegracao = new CLIENTEINTEGRACAO
                                    {
                                        CODIGOINTEGRACAO = keyCodigoConsumidor,
                                        CONTATOS = contato,
                                        ORIGEM = "meldania",
                                        DATAINSERT = DateTime.Now
                                    };

                                    // The link is added to the context here and saved in the
                                    // commit that follows.
                                    db.CLIENTEINTEGRACAO.Add(clienteIntegracao);
                                }

                                // First commit: the contact, its addresses and the consumer link
                                // are stored before the order exists. DesfazerPedidoAndAmarracoes
                                // does not undo them itself.
                                db.SaveChanges();
                                #endregion Conversão

                                #region Comanda
                                // A copy of the queue row's notes. It becomes the delivery
                                // observation once any item warnings are appended.
                                var observacoesMeldaNia = meldaniaPedidoDB.OBSERVACOES.ToStringOrEmptyString();

                                // The order is created with number 0, MELDANIA origin and no items
                                // yet. Its CODIGO is used right away for the delivery row, the
                                // fiscal document and the link on the MeldaNia row.
                                novoPedido = ctx.CriarNovoPedido(
                                    numero: 0,
                                    nome: "",
                                    codigoCliente: contato.CODIGO,
                                    codigoColaborador: codVendedorEntregador,
                                    origem: PedidoOrigens.MELDANIA,
                                    qtdPessoas: 1,
                                    items: null,
                                    codigoUsuario: Settings.CodigoUsuario,
                                    maquinaId: Settings.ObterIdentificadorCompletoMaquina
                                );

                                // Delivery type 1 is the only type that gets the address columns.
                                // Any other type stores empty strings there and keeps only phones,
                                // name, freight and fee. STATUS starts as I.
                                var delivery = new CALVONO.Consumer.Data.Entities.DELIVERY();

                                delivery.BAIRRO = pedidoFromJsonMd.CodigoTipoEntrega == 1 ? meldaniaEnderecos.EndBairro.ToStringOrEmptyString().Truncate(60) : "";
                                delivery.CEP = pedidoFromJsonMd.CodigoTipoEntrega == 1 ? meldaniaEnderecos.EndCep.ToStringOrEmptyString() : "";
                                delivery.CIDADE = pedidoFromJsonMd.CodigoTipoEntrega == 1 ? meldaniaEnderecos.EndCidade.ToStringOrEmptyString() : "";
                                delivery.CODIGOPEDIDO = novoPedido.CODIGO;
                                delivery.CODIGOTIPOENTREGA = pedidoFromJsonMd.CodigoTipoEntrega;
                                delivery.ENDERECO = pedidoFromJsonMd.CodigoTipoEntrega == 1 ? meldaniaEnderecos.EndLogradouro.ToStringOrEmptyString().Truncate(80) : "";
                                delivery.NUMERO = pedidoFromJsonMd.CodigoTipoEntrega == 1 ? meldaniaEnderecos.EndNumero.ToStringOrEmptyString().Truncate(10) : "";
                                delivery.COMPLEMENTO = pedidoFromJsonMd.CodigoTipoEntrega == 1 ? meldaniaEnderecos.EndComplemento.ToStringOrEmptyString().Truncate(150) : "";
                                delivery.REFERENCIA = pedidoFromJsonMd.CodigoTipoEntrega == 1 ? meldaniaEnderecos.EndReferencia.ToStringOrEmptyString().Truncate(250) : "";
                                // Phones are copied for every delivery type.
                                delivery.FONEPRINCIPAL = pedidoFromJsonMd.MdClienteDto.Telefone01.FormatarTelefone();
                                delivery.FONECELULAR = pedidoFromJsonMd.MdClienteDto.Telefone02.FormatarTelefone();
                                delivery.FRETE = pedidoFromJsonMd.ValorEntrega;
                                delivery.NOME = pedidoFromJsonMd.MdClienteDto.Nome;
                                delivery.CODIGOCONTATO = contato.CODIGO;
                                delivery.STATUS = "I";
                                delivery.UF = pedidoFromJsonMd.CodigoTipoEntrega == 1 ? meldaniaEnderecos.EndEstado.ToStringOrEmptyString().Truncate(2) : "";
                                delivery.OBSERVACAO = "";
                                // Null when the fee code has no local row.
                                delivery.CODIGOTAXAENTREGA = taxadeliverydb?.CODIGO;

                                // The address id is linked only for type 1, even when a matching
                                // address was found for another type.
                                if (endereco != null)
                                {
                                    if (delivery.CODIGOTIPOENTREGA == 1)
                                    {
                                        delivery.CODIGOENDERECO = endereco.CODIGO;
                                    }
                                }

                                // A scheduled time wins over the predicted delivery time, and it
                                // also marks the row as AGENDADO.
                                DateTime? entregaPrevistaEm = null;
                                if (pedidoFromJsonMd.DataHoraAgendado != null)
                                {
                                    delivery.AGENDADO = true;
                                    entregaPrevistaEm = pedidoFromJsonMd.DataHoraAgendado;
                                }
                                else
                                {
                                    entregaPrevistaEm = pedidoFromJsonMd.DataEntregaPrevista;
                                }

                                // Only digits are kept. 11 digits mean CPF, 14 mean CNPJ, and any
                                // other length falls back to CPF. Example: a value with dots,
                                // slash and dash that leaves 14 digits is stored as CNPJ.
                                if (!string.IsNullOrEmpty(pedidoFromJsonMd.CPFNotaFiscal))
                                {
                                    var identificacaoNota = new IdentificacaoNota();
                                    var numDocumento = pedidoFromJsonMd.CPFNotaFiscal.SelecionarDigitosNumericos();
                                    switch (numDocumento.Length)
                                    {
                                        case 11:
                                            identificacaoNota.TipoDocumento = CALVONO.Common.Fiscal.TiposDocumentoDestinatario.CPF;
                                            break;
                                        case 14:
                                            identificacaoNota.TipoDocumento = CALVONO.Common.Fiscal.TiposDocumentoDestinatario.CNPJ;
                                            break;
                                        default:
                                            identificacaoNota.TipoDocumento = CALVONO.Common.Fiscal.TiposDocumentoDestinatario.CPF;
                                            break;
                                    }
                                    identificacaoNota.NumeroDocumento = numDocumento;
                                    ctx.AtualizarDocumentos(novoPedido.CODIGO, identificacaoNota);
                                }

                                // For delivery type 1 the time is stored as the expected delivery,
                                // and the caller is told to dispatch. For other types it is the
                                // expected pickup, and a scheduled order also gets the expected
                                // delivery.
                                if (delivery.CODIGOTIPOENTREGA == 1)
                                {
                                    delivery.ENTREGAPREVISTAEM = entregaPrevistaEm;
                                    atenderViewModel.Model.Entregar = true;
                                    if (string.IsNullOrEmpty(delivery.ENDERECO))
                                    {
                                        //Toda a ter um caso de homologação que não retornaram os dados de endereços, para precaver implementei um log novo.
                                        Logger?.WriteAlert($"Pedido {delivery.CODIGOPEDIDO} com endereço vazio: '{meldaniaEnderecos.EndLogradouro}'.");
                                    }
                                }
                                else
                                {
                                    delivery.RETIRADAPREVISTAEM = entregaPrevistaEm;
                                    if (delivery.AGENDADO == true)
                                    {
                                        delivery.ENTREGAPREVISTAEM = entregaPrevistaEm;
                                    }
                                }

                                db.DELIVERY.Add(delivery);

                                // Linking the queue row to the new order is what makes the checks
                                // above refuse a second attempt. DesfazerPedidoAndAmarracoes
                                // clears this link again.
                                meldaniaPedidoDB.CODIGOPEDIDOCONSUMER = novoPedido.CODIGO;
                                meldaniaPedidoDB.STATUSITENS = "I"; // Inconsistente para processar automáticamente os itens

                                novoPedido.VALORENTREGA = pedidoFromJsonMd.ValorEntrega;

                                // Cashback and coupon amounts are added on top of any existing
                                // discount. The coupon amount counts whenever a coupon code and
                                // value are sent, but CODIGOCUPOM is set only when the coupon
                                // exists locally. Example: discount 0, cashback 5 and coupon 10
                                // give TOTALDESCONTO 15.
                                if (pedidoFromJsonMd.ValorCashback != null)
                                    novoPedido.TOTALDESCONTO = novoPedido.TOTALDESCONTO + pedidoFromJsonMd.ValorCashback;

                                if (pedidoFromJsonMd.CodigoCupom != null)
                                {
                                    if (pedidoFromJsonMd.ValorCupom != null)
                                    {
                                        novoPedido.TOTALDESCONTO = novoPedido.TOTALDESCONTO + pedidoFromJsonMd.ValorCupom;

                                        var cupom = db.CUPOM.Find(pedidoFromJsonMd.CodigoCupom);

                                        if (cupom != null)
                                        {
                                            novoPedido.CODIGOCUPOM = pedidoFromJsonMd.CodigoCupom;
                                        }
                                    }
                                }
                                #endregion Comanda

                                // Second commit: the order's delivery row, queue link and totals
                                // are saved, and the new code is handed back to the caller.
                                db.SaveChanges();
                                atenderViewModel.Model.CodigoPedidoIntegrado = novoPedido.CODIGO;

                                logPedido.CodigoPedido = novoPedido.CODIGO;
                                logPedido.Origem = pedidoSelecionado.OrigemPedido.ToString();
                                logPedido.Maquina = novoPedido.MAQUINAIDFULL;
                                logPedido.Versao = Settings.VersaoSistemaResumida;
                                logPedido.Status = "Não finalizado";
                                logPedido.QuantidadeItens = pedidoFromJsonMd.MdItensDto.Count();

                                // Payment problems never undo the order. An exception only adds a
                                // message and is logged, and the import goes on to the items.
                                try
                                {
                                    var habilitaPrevisaoPagamento = new ConfiguracaoService(Logger, db).RetornarConfiguracao<bool>(ParametrosEnum.HabilitaPrevisaoPagamentoDelivery).Model;

                                    // Payments are imported only while a cash register is open or
                                    // payment preview is enabled.
                                    if (CALVONO.Common.clsParametros.CodigoCaixaAberto != null || habilitaPrevisaoPagamento)
                                    {
                                        var pagamentos = new List<MdPagamentoDto>();

                                        // AdicionarPagamentoFromMeldaNia fills pagamentos with the
                                        // methods it could not map. A non-empty list becomes a
                                        // user message, not an error.
                                        MeldaNia.AdicionarPagamentoFromMeldaNia(novoPedido.CODIGO, codigoCaixa, pedidoFromJsonMd, pagamentos, habilitaPrevisaoPagamento, db);

                                        if (pagamentos.Count > 0)
                                        {
                                            // Each unmapped method becomes a block with its
                                            // description and, when present, its card brand.
                                            // Blocks are separated by blank lines.
                                            var listaformabandeira = string.Join($"{Environment.NewLine}{Environment.NewLine}", pagamentos.Select(f => $"Forma de Pagamento: {f.DescricaoMetodoPagto} {(f.DescricaoBandeira != null ? Environment.NewLine + "Bandeira: " + f.DescricaoBandeira : string.Empty)}"));
                                            atenderViewModel.ErrorMessages.Add($"{PedidoOnlineRes.FormasPagamentoOuBandeirasNaoEncontradas} {Environment.NewLine}{Environment.NewLine}{listaformabandeira}");
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    atenderViewModel.ErrorMessages.Add(PedidoOnlineRes.ImpossivelIntegrarPagamentosAutomaticamente);
                                    // The exception is logged, and the order and its delivery row
                                    // stay as they are.
                                    Logger?.WriteException(ex);
                                }

                                #region Itens
                                // Item problems likewise never undo the order. A failure here adds
                                // a message, and the provider confirmation below still runs.
                                try
                                {
                                    var itensInvalidosMeldaNia = new List<MdPedidoItemDto>();
                                    var itensSemEstoqueMeldaNia = new List<ItemSemEstoque>();

                                    // When this setting is true, no CODIGOPAI links between
                                    // top-level items are made, and the tracking variables below
                                    // are never set.
                                    var vincularRespostasWizardConfig = new ConfiguracaoService(Logger, db).RetornarConfiguracao<bool>(ParametrosEnum.VincularRespostasWizardItemPai).Model;
                                    // Parent tracking carried across loop iterations: the product
                                    // detail and MeldaNia code of the current root item and, once
                                    // it is inserted, its local item code.
                                    var itemPaiProdutoDetalhe = 0;
                                    int? itemPedidoPai = null;
                                    long itemPaiMeldaNia = 0;

                                    if (pedidoFromJsonMd.MdItensDto != null)
                                    {
                                        // An order with no item list skips the loop with both
                                        // problem lists empty, so its items status becomes A
                                        // below.
                                        foreach (var itemMeldaNia in pedidoFromJsonMd?.MdItensDto)
                                        {
                                            #region Validar Produto e Item do pedido
                                            // Holds the invalid entries of this one item and its
                                            // children. They are merged into the order-wide list
                                            // after the item is processed.
                                            var listaItensInvalidosMeldaNia = new List<MdPedidoItemDto>();

                                            // para retornar ao start os itens pais
                                            if (itemMeldaNia.CodigoPai == null)
                                            {
                                                // A root item resets the tracking, so the check
                                                // further down always adopts that root as the new
                                                // parent.
                                                itemPaiProdutoDetalhe = 0;
                                                itemPedidoPai = null;
                                                itemPaiMeldaNia = 0;
                                            }

                                            try
                                            {
                                                // Holds the entries for this item that are passed
                                                // together to AdicionarItemPedido: the item itself
                                                // and its children that are not nested.
                                                var itensPedido = new List<CALVONO.Consumer.Data.Entities.ITENSPEDIDO>();
                                                var produtoDetalhe = db.PRODUTODETALHE.FirstOrDefault(p => p.CODIGO == itemMeldaNia.CodigoProdutoDetalhe && p.DATADELETE == null);

                                                var itemPedido = new CALVONO.Consumer.Data.Entities.ITENSPEDIDO();
                                                // An unknown or deleted product detail marks the
                                                // item invalid. Its children are then skipped and
                                                // nothing is inserted for it.
                                                if (produtoDetalhe == null)
                                                {
                                                    listaItensInvalidosMeldaNia.Add(itemMeldaNia);
                                                }
                                                else
                                                {
                                                    itemPedido.PRODUTODETALHE = produtoDetalhe;
                                                    itemPedido.QUANTIDADE = itemMeldaNia.Quantidade;
                                                    itemPedido.VALORUNITARIO = itemMeldaNia.ValorUnitario;
                                                    itemPedido.PRECOCUSTO = itemMeldaNia.ValorCustoUnitario;
                                                    // NUL characters are removed from the customer's
                                                    // notes before storing.
                                                    itemPedido.DETALHES = itemMeldaNia.Observacoes?.Replace("\0", "");
                                                    itemPedido.CODIGOPEDIDOORIGEM = (int)PedidoOrigens.MELDANIA;

                                                    if (!vincularRespostasWizardConfig)
                                                    {
                                                        if (itemMeldaNia.CodigoPai == null)
                                                        {
                                                            if (itemPaiProdutoDetalhe == 0)
                                                            {
                                                                itemPaiProdutoDetalhe = itemMeldaNia.CodigoProdutoDetalhe;
                                                                itemPaiMeldaNia = itemMeldaNia.Codigo;
                                                            }
                                                        }

                                                        // A child is attached only when its CodigoPai equals
                                                        // the tracked parent's MeldaNia code. A child of any
                                                        // other item keeps CODIGOPAI null.
                                                        if (itemMeldaNia.CodigoPai != null && itemMeldaNia.CodigoPai == itemPaiMeldaNia)
                                                        {
                                                            // itemPedidoPai was captured when the parent was
                                                            // inserted in an earlier iteration. Example: root
                                                            // item 100 is inserted as local item 5001, so a
                                                            // following item with CodigoPai 100 gets CODIGOPAI
                                                            // 5001.
                                                            itemPedido.CODIGOPAI = itemPedidoPai;
                                                        }
                                                    }
                                                }

                                                // Children are handled only while the item itself is
                                                // valid.
                                                if (listaItensInvalidosMeldaNia.Count() == 0 && itemMeldaNia.MdItensFilhosDto != null)
                                                {
                                                    var linkadodomodificador = false;
                                                    // Modifier linking applies when the item has
                                                    // quantity 0 and product type 5, and some child of
                                                    // type 5 also has quantity below 1. In that case
                                                    // only such children are tied to it through
                                                    // ITEMPEDIDOPAI, and the other children are added
                                                    // unlinked.
                                                    if (itemPedido.QUANTIDADE == 0 && itemPedido.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == 5)
                                                    {
                                                        if (itemMeldaNia.MdItensFilhosDto.Any(p => p.Quantidade < 1 && p.CodigoTipoProduto == 5))
                                                        {
                                                            linkadodomodificador = true;
                                                        }
                                                    }
                                                    foreach (var subitem in itemMeldaNia.MdItensFilhosDto)
                                                    {
                                                        var produtoDetalheFilho = db.PRODUTODETALHE.FirstOrDefault(p => p.CODIGO == subitem.CodigoProdutoDetalhe && p.DATADELETE == null);
                                                        if (produtoDetalheFilho == null)
                                                        {
                                                            listaItensInvalidosMeldaNia.Add(subitem);
                                                        }
                                                        else
                                                        {
                                                            // Children of product type 3 are nested directly in
                                                            // the item's ITENSPEDIDOFILHOS instead of becoming
                                                            // separate list entries.
                                                            if (produtoDetalheFilho.PRODUTOS.CODIGOPRODUTOTIPO == 3)
                                                            {
                                                                var itemPedidoFilho = new CALVONO.Consumer.Data.Entities.ITENSPEDIDO();
                                                                itemPedidoFilho.PRODUTODETALHE = produtoDetalheFilho;
                                                                itemPedidoFilho.QUANTIDADE = subitem.Quantidade;
                                                                itemPedidoFilho.VALORUNITARIO = subitem.ValorUnitario;
                                                                itemPedidoFilho.PRECOCUSTO = subitem.ValorCustoUnitario;
                                                                itemPedidoFilho.DETALHES = subitem.Observacoes;
                                                                itemPedidoFilho.CODIGOPEDIDOORIGEM = (int)PedidoOrigens.MELDANIA;
                                                                itemPedido.ITENSPEDIDOFILHOS.Add(itemPedidoFilho);
                                                                continue;
                                                            }

                                                            // Other children become separate entries in the list
                                                            // passed to AdicionarItemPedido.
                                                            var itemPedidoFilhos = new CALVONO.Consumer.Data.Entities.ITENSPEDIDO();
                                                            itemPedidoFilhos.PRODUTODETALHE = produtoDetalheFilho;
                                                            itemPedidoFilhos.QUANTIDADE = subitem.Quantidade;
                                                            itemPedidoFilhos.VALORUNITARIO = subitem.ValorUnitario;
                                                            itemPedidoFilhos.PRECOCUSTO = subitem.ValorCustoUnitario;
                                                            itemPedidoFilhos.DETALHES = subitem.Observacoes;
                                                            itemPedidoFilhos.CODIGOPEDIDOORIGEM = (int)PedidoOrigens.MELDANIA;
                                                            // With modifier linking off, every such child is
                                                            // tied to the item. With it on, only children of
                                                            // type 5 with quantity below 1 are tied.
                                                            if (!linkadodomodificador || (itemPedidoFilhos.QUANTIDADE < 1 && itemPedidoFilhos.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == 5))
                                                            {
                                                                itemPedidoFilhos.ITEMPEDIDOPAI = itemPedido;
                                                            }

                                                            itensPedido.Add(itemPedidoFilhos);

                                                            // Grandchildren are nested under their child entry.
                                                            // An unknown grandchild product keeps the whole item
                                                            // from being inserted.
                                                            if (subitem.MdItensFilhosDto != null && subitem.MdItensFilhosDto.Count() > 0)
                                                            {
                                                                foreach (var subItemNeto in subitem.MdItensFilhosDto)
                                                                {
                                                                    var produtoDetalheNeto = db.PRODUTODETALHE.FirstOrDefault(p => p.CODIGO == subItemNeto.CodigoProdutoDetalhe && p.DATADELETE == null);
                                                                    if (produtoDetalheNeto == null)
                                                                    {
                                                                        listaItensInvalidosMeldaNia.Add(subItemNeto);
                                                                    }
                                                                    else
                                                                    {
                                                                        var itemPedidoNeto = new CALVONO.Consumer.Data.Entities.ITENSPEDIDO();
                                                                        itemPedidoNeto.PRODUTODETALHE = produtoDetalheNeto;
                                                                        itemPedidoNeto.QUANTIDADE = subItemNeto.Quantidade;
                                                                        itemPedidoNeto.VALORUNITARIO = subItemNeto.ValorUnitario;
                                                                        itemPedidoNeto.PRECOCUSTO = subItemNeto.ValorCustoUnitario;
                                                                        itemPedidoNeto.DETALHES = subItemNeto.Observacoes;
                                                                        itemPedidoNeto.CODIGOPEDIDOORIGEM = (int)PedidoOrigens.MELDANIA;
                                                                        itemPedidoFilhos.ITENSPEDIDOFILHOS.Add(itemPedidoNeto);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // Because && binds tighter than ||, the item goes
                                                // first in the list in two cases: its quantity is 0,
                                                // or it is a product or extra with positive quantity
                                                // and at least one linked child is also a product or
                                                // extra. Otherwise it goes last. Example: a pizza
                                                // with quantity 1 is appended after its children.
                                                if (itemPedido.QUANTIDADE == 0 ||
                                                    (produtoDetalhe.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Produtos ||
                                                    produtoDetalhe.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Extras) &&
                                                    itemPedido.QUANTIDADE > 0 && itensPedido.Count(f =>
                                                        f.ITEMPEDIDOPAI != null &&
                                                                    (f.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Produtos ||
                                                                    f.PRODUTODETALHE.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Extras)) > 0)
                                                {
                                                    itensPedido.Insert(0, itemPedido);
                                                }
                                                else
                                                {
                                                    itensPedido.Add(itemPedido);
                                                }

                                                //quando quantidade vem como zero no pedido, quantidade do item pai é ajustada para um.
                                                if (itemMeldaNia.Quantidade == 0 && (produtoDetalhe.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Pizzas || produtoDetalhe.PRODUTOS.CODIGOPRODUTOTIPO == (int)ProdutoTipos.Extras))
                                                {
                                                    // Only the quantity passed to AdicionarItemPedido
                                                    // changes here. The entity's QUANTIDADE, set
                                                    // earlier, stays 0.
                                                    itemMeldaNia.Quantidade = 1;
                                                }

                                                // The item is added only if neither it nor any of
                                                // its descendants was invalid. Stock shortages
                                                // returned by AdicionarItemPedido are collected
                                                // rather than failing the item, and grouping follows
                                                // the AgruparItens parameter.
                                                if (listaItensInvalidosMeldaNia.Count() == 0)
                                                {
                                                    itensSemEstoqueMeldaNia.AddRange(ctx.AdicionarItemPedido(itensPedido, itemMeldaNia.Quantidade, novoPedido.CODIGO, null, CALVONO.Common.clsParametros.AgruparItens == "S", Settings.CodigoUsuario, null, true, true, null).Model);

                                                    // After insertion, the tracked root's local code is
                                                    // captured for the children that follow, and each
                                                    // inserted entry is added to the log summary.
                                                    foreach (var itemInserido in itensPedido)
                                                    {
                                                        if (!vincularRespostasWizardConfig && itemPaiMeldaNia == itemMeldaNia.Codigo && itemPaiProdutoDetalhe == itemInserido.PRODUTODETALHE.CODIGO)
                                                        {
                                                            itemPedidoPai = itemInserido.CODIGO;
                                                        }

                                                        logPedido.Itens.Add(new vmLogItem
                                                        {
                                                            CodigoDetalhe = itemInserido.PRODUTODETALHE.CODIGO,
                                                            Nome = itemInserido.PRODUTODETALHE.NomeExtendido,
                                                            Quantidade = itemInserido.QUANTIDADE,
                                                            QuantidadeComplementos = itemInserido.ITENSPEDIDOFILHOS.Count()
                                                        });
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Any exception while building or adding the item
                                                // marks it invalid as a whole and is written to
                                                // MdItensInvalidos.txt. The loop then continues with
                                                // the next item.
                                                listaItensInvalidosMeldaNia.Add(itemMeldaNia);
                                                Settings.SalvarAppendLogErro?.Invoke("MdItensInvalidos.txt", "frmAtenderPedido.btnAtender_Click", ex.RetornaExcecaoDetalhadaComInner());
                                            }

                                            if (listaItensInvalidosMeldaNia.Count() > 0)
                                            {
                                                itensInvalidosMeldaNia.AddRange(listaItensInvalidosMeldaNia);
                                            }

                                            #endregion Validar Produto e Item do pedido
                                        }
                                    }

                                    // A clean import marks the queue row's items status as A. The
                                    // order screen opens only when the kitchen ticket is not
                                    // printed automatically.
                                    if (itensSemEstoqueMeldaNia.Count == 0 && itensInvalidosMeldaNia.Count == 0)
                                    {
                                        meldaniaPedidoDB.STATUSITENS = "A";
                                        db.SaveChanges();
                                        atenderViewModel.Model.AbrirPedido = !autoImprimirCozinha;
                                    }
                                    else
                                    {
                                        // With missing stock or invalid items, the row stays I,
                                        // the user gets one combined message, and the order screen
                                        // opens for manual completion. The same text is appended
                                        // to the row's notes and to the delivery observation.
                                        // Example: with only stock problems the text is a space,
                                        // the stock message and a space, and it is trimmed when
                                        // shown.
                                        meldaniaPedidoDB.STATUSITENS = "I";

                                        string informacaoExtra = " ";
                                        if (itensSemEstoqueMeldaNia.Count > 0)
                                        {
                                            informacaoExtra = informacaoExtra + PedidoOnlineRes.ItensSemEstoqueNaoForamAdicionadosAutomaticamente + " ";
                                            atenderViewModel.Model.ItensSemEstoque = itensSemEstoqueMeldaNia;
                                        }

                                        if (itensInvalidosMeldaNia.Count > 0)
                                        {
                                            informacaoExtra = informacaoExtra + PedidoOnlineRes.ItensInvalidosNaoForamAdicionadosAutomaticamente + " ";
                                            atenderViewModel.Model.ItensInvalidosMeldaNia = itensInvalidosMeldaNia;
                                        }
                                        atenderViewModel.Message = informacaoExtra.Trim();
                                        atenderViewModel.Model.AbrirPedido = true;

                                        //atualizando obs do pedido para o delivery
                                        meldaniaPedidoDB.OBSERVACOES += informacaoExtra;
                                        observacoesMeldaNia += informacaoExtra;
                                    }

                                    meldaniaPedidoDB.OBSERVACOES = meldaniaPedidoDB?.OBSERVACOES?.Trim();

                                    observacoesMeldaNia = observacoesMeldaNia?.Trim();
                                    delivery.OBSERVACAO = observacoesMeldaNia;

                                    // Items, statuses and notes are saved before VendaHub
                                    // recalculates the order totals without opening its own
                                    // transaction.
                                    db.SaveChanges();

                                    var vendathubSrv = SrvFactory?.CriarVendaHubService();

                                    var atualizaparam = new AtualizacaoValorParam();
                                    atualizaparam.IniciarTransacao = false;

                                    vendathubSrv.AtualizarValores(novoPedido.CODIGO, atualizaparam);
                                }
                                catch (Exception ex)
                                {
                                    atenderViewModel.ErrorMessages.Add(PedidoOnlineRes.ImpossivelIntegrarItensAutomaticamente);
                                    Logger?.WriteException(ex);
                                }

                                #endregion

                                // The local order, its delivery row and its items are already
                                // saved before MeldaNia is told the order was taken. If that call
                                // fails, the code waits one second and reads the status again. The
                                // import is undone only when the status cannot be read or is still
                                // 3. Any other status keeps the local order, because the provider
                                // may have accepted it even though the first reply failed.
                                var ok = await MeldaNia.AtenderPedidoMeldaNia(pedidoFromJsonMd.CodigoGuid.ToString(), novoPedido.CODIGO);

                                // On confirmation, the log entry is written with status Atendido
                                // and a bot confirmation message is queued for the order.
                                if (ok)
                                {
                                    logPedido.Status = "Atendido";
                                    Logger?.Write(EntryStatus.Info, "PedidoOnlineService", JsonConvert.SerializeObject(logPedido) ?? "", null, codVendedorEntregador.ToString());

                                    SrvFactory.CriarFilaMensagemService().InserirBotConfirmacao(novoPedido.CODIGO, pedidoFromJsonMd.CodigoGuid);
                                }
                                else
                                {
                                    await Task.Delay(1000);

                                    var orderStatus = await MeldaNia.ObterPedidoStatusMeldaNia(pedidoFromJsonMd.CodigoGuid);
                                    // A failed status read is treated the same as status 3, so a
                                    // network error here also deletes the local order and puts the
                                    // MeldaNia row back in the queue.
                                    if (!orderStatus.Success || orderStatus?.Model == 3)
                                    {
                                        // DesfazerPedidoAndAmarracoes resets CODIGOPEDIDOCONSUMER,
                                        // STATUS and STATUSITENS on the MeldaNia row, so the same
                                        // order can be taken again from the queue.
                                        DesfazerPedidoAndAmarracoes(db, novoPedido, pedidoMeldaNia: meldaniaPedidoDB);

                                        logPedido.Status = "Desfeito";
                                        Logger?.Write(EntryStatus.Info, "PedidoOnlineService", JsonConvert.SerializeObject(logPedido) ?? "", null, codVendedorEntregador.ToString());

                                        atenderViewModel.Success = false;
                                        atenderViewModel.ErrorMessage = PedidoOnlineRes.ImpossivelConfirmarPedidoMeldaNiaOnLine;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any exception between contact resolution and confirmation is
                                // logged and the order is undone. Contacts saved in the first
                                // commit are kept, and the queue row is reset only if the order
                                // had already been created.
                                Logger?.WriteException(ex);

                                DesfazerPedidoAndAmarracoes(db, novoPedido, pedidoMeldaNia: meldaniaPedidoDB);

                                atenderViewModel.Success = false;
                                atenderViewModel.ErrorMessage = PedidoOnlineRes.ImpossivelLancarPedidoAutomaticamente;
                            }
                        }
                        #endregion Mapear e inserir no banco MeldaNia
                    }
                    break;
                // Hub entries in a special state are handled first. Cancelado resolves the hub
                // record, Cancelamento Solicitado returns at once, and Disputa just opens the
                // existing order. Every other status is treated as a new order to import.
                case OrigemPedidoOnline.DeliveryHub:
                    if (pedidoSelecionado.Status == "Cancelado")
                    {
                        // In this branch CodigoPedido is the local order code: the hub row is
                        // found by that order and resolved by its own ID. In the else branch,
                        // CodigoPedido is passed to ResolverPedido directly as the hub id.
                        if (pedidoSelecionado.CancelamentoStatus.ToString() == "Integrado")
                        {
                            var order = Bloco.DeliveryHubData.SelectPorPedido(pedidoSelecionado.CodigoPedido.ToInt32());

                            var res = Bloco.DeliveryHubData.ResolverPedido(order.ID);
                            atenderViewModel.Success = res.Success;

                            // Writes one log file per day with a size limit of 4000. The
                            // cancelling provider is taken from the hub row.
                            Settings.SalvarAppendLogComLimite?.Invoke($"DeliveryHubCancelamentos_{DateTime.Now.ToString("yyyy-MM-dd")}.txt", "PedidoOnlineService.CancelamentoPedido", $"Pedido já integrado Cód.Pedido: {pedidoSelecionado.CodigoPedido.ToString()} cancelado pelo {order.PROVIDERORIGIN}", 4000);

                            atenderViewModel.Model.AbrirPedido = false;
                            atenderViewModel.Model.CodigoPedidoIntegrado = pedidoSelecionado.CodigoPedido.ToInt32();
                            atenderViewModel.Model.PedidoCancelado = true;
                        }
                        else
                        {
                            var resolver = Bloco.DeliveryHubData.ResolverPedido(pedidoSelecionado.CodigoPedido.ToInt32());
                            atenderViewModel.Success = resolver.Success;

                            Settings.SalvarAppendLogComLimite?.Invoke($"DeliveryHubCancelamentos_{DateTime.Now.ToString("yyyy-MM-dd")}.txt", "PedidoOnlineService.CancelamentoPedido", $"Pedido não integrado Order: {pedidoSelecionado.CodigoPedido.ToString()}", 4000);

                            atenderViewModel.Model.AbrirPedido = false;
                            atenderViewModel.Model.PedidoCancelado = true;
                        }

                        return atenderViewModel;
                    }

                    if (pedidoSelecionado.Status == "Cancelamento Solicitado")
                    {
                        var pedidoFromJson = JsonConvert.DeserializeObject<DeliveryIntegration.Domain.Models.PedidoModel>(pedidoSelecionado.Json);
                        return atenderViewModel;
                    }

                    // A disputed order is not imported again. The caller opens the local order
                    // with this code.
                    if (pedidoSelecionado.Status == "Disputa")
                    {
                        atenderViewModel.Model.AbrirPedido = true;
                        atenderViewModel.Model.CodigoPedidoIntegrado = pedidoSelecionado.CodigoPedido.ToInt32();
                        return atenderViewModel;
                    }

                    var pedidoFromJsonDeliveryHub = JsonConvert.DeserializeObject<DeliveryIntegration.Domain.Models.PedidoModel>(pedidoSelecionado.Json);

                    #region Validação de ID single
                    using (var db = new ConsumerContext(Settings.Conexao))
                    {
                        // The hub row is read with its related data. If it is not found, nothing
                        // happens and the method returns the view model as built.
                        var order = Bloco.DeliveryHubData.SelectWithIncludes(pedidoSelecionado.CodigoPedido.ToInt32());
                        var ctx = new PedidoService(null, db);

                        if (order != null)
                        {
                            // A deleted hub row is reported as cancelled and an integrated one as
                            // already taken, which blocks a second import.
                            if (order.DELETEDAT != null)
                            {
                                atenderViewModel.ErrorMessages.Add(PedidoOnlineRes.PedidoSelecionadoFoiCancelado);
                                return atenderViewModel;
                            }

                            if (order.ISINTEGRATED)
                            {
                                atenderViewModel.ErrorMessages.Add(PedidoOnlineRes.PedidoJaAtendido);
                                return atenderViewModel;
                            }

                            CALVONO.Consumer.Data.Entities.PEDIDOS novoPedido = null;
                            // True when the order is an existing open table order. The undo paths
                            // then pass null, so that order, which existed before this import, is
                            // not deleted.
                            bool pedidoMesaExistente = false;

                            try
                            {
                                // Rows not yet imported go through the full import. Already
                                // imported rows only need the hub confirmation in the else branch.
                                if (!order.ISIMPORTED)
                                {
                                    // Set before the import starts. It stays true unless the item
                                    // step later sets it from autoImprimirCozinha.
                                    atenderViewModel.Model.AbrirPedido = true;

                                    #region Conversão
                                    CALVONO.Consumer.Data.Entities.CONTATOS contato = null;
                                    CALVONO.Consumer.Data.Entities.CLIENTEINTEGRACAO clienteIntegracao = null;
                                    CALVONO.Consumer.Data.Entities.ENDERECO endereco = null;

                                    // endlog holds the customer name, cut to 80, used for the
                                    // contact and delivery names; the following variables are the
                                    // delivery address parts. With no DeliveryDetails, all address
                                    // parts are null, and the postal code keeps only its digits.
                                    var endlog = pedidoFromJsonDeliveryHub.Customer.Name.ToStringOrEmptyString().Truncate(80);
                                    var endlog2 = pedidoFromJsonDeliveryHub.DeliveryDetails?.DeliveryAddress?.StreetName?.ToStringOrEmptyString().Truncate(80);
                                    var endnum = pedidoFromJsonDeliveryHub.DeliveryDetails?.DeliveryAddress?.StreetNumber?.ToStringOrEmptyString().Truncate(10);
                                    var endbai = pedidoFromJsonDeliveryHub.DeliveryDetails?.DeliveryAddress?.Neighborhood?.ToStringOrEmptyString().Truncate(60);
                                    var endcomp = pedidoFromJsonDeliveryHub.DeliveryDetails?.DeliveryAddress?.Complement?.ToStringOrEmptyString().Truncate(150);
                                    var endref = pedidoFromJsonDeliveryHub.DeliveryDetails?.DeliveryAddress?.Reference?.ToStringOrEmptyString().Truncate(250);
                                    var endcid = pedidoFromJsonDeliveryHub.DeliveryDetails?.DeliveryAddress?.City?.ToStringOrEmptyString().Truncate(50);
                                    var enduf = pedidoFromJsonDeliveryHub.DeliveryDetails?.DeliveryAddress?.State?.ToStringOrEmptyString().Truncate(2);
                                    var endcep = pedidoFromJsonDeliveryHub.DeliveryDetails?.DeliveryAddress?.PostalCode?.SelecionarDigitosNumericos();

                                    // A customer without LocalId is new: a contact, its principal
                                    // address and a CLIENTEINTEGRACAO link keyed by ExternalId are
                                    // created and saved. Otherwise the existing contact with that
                                    // code is used, and only its address is matched or added.
                                    if (pedidoFromJsonDeliveryHub.Customer.LocalId == null)
                                    {
                                        contato = new CONTATOS();

                                        contato.CNPJOUCPF = pedidoFromJsonDeliveryHub.Customer.DocumentNumber;

                                        contato.NOME = endlog;
                                        contato.EMAIL = pedidoFromJsonDeliveryHub.Customer.Email;
                                        contato.DATAINSERT = DateTime.Now;
                                        contato.TIPO = TiposContatos.ClienteFornecedor;
                                        contato.COMISSAOCOLABORADOR = 10;
                                        contato.SALDOATUALCONTACORRENTE = 0;
                                        contato.BLOQUEARVENDAAPOSLIMITE = "S";
                                        contato.LIMITECREDITOCONTACORRENTE = 0;

                                        if (pedidoFromJsonDeliveryHub.DeliveryDetails != null)
                                        {
                                            contato.BAIRRO = endbai;
                                            contato.CEP = endcep;
                                            contato.CIDADE = endcid;
                                            contato.ENDERECO = endlog2;
                                            contato.NUMERO = endnum;
                                            contato.COMPLEMENTO = endcomp;
                                            contato.REFERENCIA = endref;
                                            contato.UF = enduf;
                                            contato.LAT = pedidoFromJsonDeliveryHub.DeliveryDetails.DeliveryAddress.Coordinates.Latitude.ToDoubleOrNull();
                                            contato.LON = pedidoFromJsonDeliveryHub.DeliveryDetails.DeliveryAddress.Coordinates.Longitude.ToDoubleOrNull();

                                            endereco = new CALVONO.Consumer.Data.Entities.ENDERECO
                                            {
                                                PRINCIPAL = true,
                                                DESCRICAO = "Principal",
                                                LOGRADOURO = endlog2,
                                                NUMERO = endnum,
                                                BAIRRO = endbai,
                                                CEP = endcep,
                                                CIDADE = endcid,
                                                UF = enduf,
                                                COMPLEMENTO = endcomp,
                                                REFERENCIA = endref,
                                                LAT = pedidoFromJsonDeliveryHub.DeliveryDetails.DeliveryAddress.Coordinates.Latitude.ToDoubleOrNull(),
                                                LON = pedidoFromJsonDeliveryHub.DeliveryDetails.DeliveryAddress.Coordinates.Longitude.ToDoubleOrNull(),
                                                DATAINSERT = DateTime.Now
                                            };

                                            contato.ENDERECOS.Add(endereco);
                                        }
                                        // The client origin is picked by description from the
                                        // order's Origin: iFood, 99Food, or the custom API entry
                                        // for every other origin.
                                        var originident = pedidoFromJsonDeliveryHub.Origin == (int)OrigemPedidoOnline.iFood ? db.CLIENTEORIGEM.FirstOrDefault(c => c.DESCRICAO == "Integracao iFood") : pedidoFromJsonDeliveryHub.Origin == (int)OrigemPedidoOnline.NoveNoveFood ? db.CLIENTEORIGEM.FirstOrDefault(c => c.DESCRICAO == "Integracao 99Food") : db.CLIENTEORIGEM.FirstOrDefault(c => c.DESCRICAO == "Integracao Custom Api");
                                        if (originident != null)
                                        {
                                            contato.CODIGOCLIENTEORIGEM = originident.CODIGO;
                                        }

                                        db.CONTATOS.Add(contato);

                                        // The link's ORIGEM is the numeric Origin written as text,
                                        // unlike the fixed word used for MeldaNia links.
                                        clienteIntegracao = new CLIENTEINTEGRACAO
                                        {
                                            CODIGOINTEGRACAO = pedidoFromJsonDeliveryHub.Customer.ExternalId,
                                            CONTATOS = contato,
                                            ORIGEM = pedidoFromJsonDeliveryHub.Origin.ToString().ToLower(),
                                            DATAINSERT = DateTime.Now
                                        };

                                        db.CLIENTEINTEGRACAO.Add(clienteIntegracao);

                                        db.SaveChanges();
                                    }
                                    else
                                    {
                                        contato = db.CONTATOS.FirstOrDefault(x => x.CODIGO == pedidoFromJsonDeliveryHub.Customer.LocalId);
                                        // This is a deferred query over active addresses,
                                        // evaluated again at each use below.
                                        var enderecos = contato.ENDERECOS.Where(w => w.DATADELETE == null);
                                        bool enderecoEncontrado = false;

                                        if (pedidoFromJsonDeliveryHub.DeliveryDetails != null)
                                        {
                                            // The address id sent by the hub is tried first, and
                                            // it must belong to one of the contact's active
                                            // addresses. Failing that, addresses are compared
                                            // field by field.
                                            if (pedidoFromJsonDeliveryHub.DeliveryDetails.DeliveryAddress?.CustomerAddressId != null)
                                            {
                                                endereco = enderecos.Where(r => r.CODIGO == pedidoFromJsonDeliveryHub.DeliveryDetails.DeliveryAddress?.CustomerAddressId.ToInt32()).FirstOrDefault();

                                                if (endereco != null)
                                                {
                                                    enderecoEncontrado = true;
                                                }
                                            }

                                            //busca endereço na base pelo contato.
                                            if (!enderecoEncontrado)
                                            {
                                                // The comparison ignores case, and stored postal
                                                // codes are reduced to digits to match the
                                                // digits-only incoming value. A matched address is
                                                // refreshed in place, but its CEP gets the raw
                                                // postal code as sent.
                                                foreach (var enderecoLinq in enderecos)
                                                {
                                                    // Verifica se endereço já existe no contato mesmo Logradouro, Numero, Bairro, Cidade e UF
                                                    if (string.Compare(enderecoLinq.LOGRADOURO?.ToStringOrEmptyString(), endlog2, true) == 0 &&
                                                        string.Compare(enderecoLinq.NUMERO.ToStringOrEmptyString(), endnum, true) == 0 &&
                                                        string.Compare(enderecoLinq.BAIRRO.ToStringOrEmptyString(), endbai, true) == 0 &&
                                                        string.Compare(enderecoLinq.CIDADE.ToStringOrEmptyString(), endcid, true) == 0 &&
                                                        string.Compare(enderecoLinq.UF?.ToStringOrEmptyString(), enduf, true) == 0 &&
                                                        string.Compare(enderecoLinq.CEP?.SelecionarDigitosNumericos().ToStringOrEmptyString(), endcep, true) == 0)
                                                    {
                                                        enderecoEncontrado = true;
                                                        enderecoLinq.LOGRADOURO = endlog2;
                                                        enderecoLinq.NUMERO = endnum;
                                                        enderecoLinq.BAIRRO = endbai;
                                                        enderecoLinq.CEP = pedidoFromJsonDeliveryHub.DeliveryDetails.DeliveryAddress.PostalCode;
                                                        enderecoLinq.CIDADE = endcid;
                                                        enderecoLinq.UF = enduf;
                                                        enderecoLinq.COMPLEMENTO = endcomp;
                                                        enderecoLinq.REFERENCIA = endref;
                                                        enderecoLinq.LAT = pedidoFromJsonDeliveryHub.DeliveryDetails.DeliveryAddress.Coordinates.Latitude.ToDoubleOrNull();
                                                        enderecoLinq.LON = pedidoFromJsonDeliveryHub.DeliveryDetails.DeliveryAddress.Coordinates.Longitude.ToDoubleOrNull();
                                                        enderecoLinq.DATAUPDATE = DateTime.Now;
                                                        endereco = enderecoLinq;
                                                        break;
                                                    }
                                                }
                                            }

                                            //adiciona endereço se ele não foi achou na base.
                                            if (!enderecoEncontrado)
                                            {
                                                var end = new CALVONO.Consumer.Data.Entities.ENDERECO()
                                                {
                                                    CODIGOCONTATO = contato.CODIGO,
                                                    LOGRADOURO = endlog2,
                                                    NUMERO = endnum,
                                                    BAIRRO = endbai,
                                                    CEP = endcep,
                                                    CIDADE = endcid,
                                                    UF = enduf,
                                                    COMPLEMENTO = endcomp,
                                                    REFERENCIA = endref,
                                                    LAT = pedidoFromJsonDeliveryHub.DeliveryDetails.DeliveryAddress.Coordinates.Latitude.ToDoubleOrNull(),
                                                    LON = pedidoFromJsonDeliveryHub.DeliveryDetails.DeliveryAddress.Coordinates.Longitude.ToDoubleOrNull(),
                                                    DATAINSERT = DateTime.Now
                                                };

                                                // The same principal rule as MeldaNia applies: the
                                                // first active address becomes principal and is
                                                // copied into the contact. Otherwise the address is
                                                // described by origin, using the custom provider's
                                                // configured name when present.
                                                if (enderecos.Any(a => a.PRINCIPAL))
                                                {
                                                    end.PRINCIPAL = false;

                                                    var integracaoConfig = ConfiguracaoFlyweight.GetIntegracaoConfig(false);

                                                    switch (pedidoFromJsonDeliveryHub.Origin)
                                                    {
                                                        case (int)OrigemPedidoOnline.iFood:
                                                            end.DESCRICAO = $"Outros - iFood";
                                                            break;
                                                        case (int)OrigemPedidoOnline.NoveNoveFood:
                                                            end.DESCRICAO = $"Outros - 99Food";
                                                            break;
                                                        default:
                                                            end.DESCRICAO = $"Outros - {integracaoConfig.DeliveryCustomProvider?.Name ?? "Custom Api"}";
                                                            break;
                                                    }
                                                }
                                                else
                                                {
                                                    end.PRINCIPAL = true;
                                                    end.DESCRICAO = $"Principal";

                                                    contato.ENDERECO = end.LOGRADOURO;
                                                    contato.NUMERO = end.NUMERO;
                                                    contato.BAIRRO = end.BAIRRO;
                                                    contato.CEP = end.CEP;
                                                    contato.CIDADE = end.CIDADE;
                                                    contato.COMPLEMENTO = end.COMPLEMENTO;
                                                    contato.REFERENCIA = end.REFERENCIA;
                                                    contato.UF = end.UF;
                                                    contato.LAT = end.LAT;
                                                    contato.LON = end.LON;
                                                }

                                                contato.ENDERECOS.Add(end);
                                                endereco = end;
                                            }
                                        }

                                        // A soft-deleted existing contact is restored for this
                                        // order.
                                        contato.DATADELETE = null;
                                    }

                                    // The customer's segmentation text becomes a tag. A missing
                                    // tag is created with color 0 and saved at once so it has a
                                    // code. The contact is linked to the tag only when no link
                                    // with that tag code exists yet.
                                    string tagiFood = pedidoFromJsonDeliveryHub.Customer.Segmentation;
                                    if (!string.IsNullOrEmpty(tagiFood))
                                    {
                                        var tag = db.TAG.FirstOrDefault(x => x.DESCRICAO == tagiFood);
                                        if (tag == null)
                                        {
                                            tag = new TAG()
                                            {
                                                COR = "0",
                                                DESCRICAO = tagiFood
                                            };

                                            db.TAG.Add(tag);
                                            db.SaveChanges();
                                        }

                                        var contatoTag = contato.CONTATOTAG.Where(w => w.CODIGOTAG == tag.CODIGO);
                                        if (contatoTag == null || contatoTag.Count() == 0)
                                        {
                                            db.CONTATOTAG.Add(new CONTATOTAG()
                                            {
                                                CODIGOCONTATO = contato.CODIGO,
                                                CODIGOTAG = tag.CODIGO
                                            });
                                        }
                                    }


                                    if (pedidoFromJsonDeliveryHub.Indoor?.Mode == INDOOR_TABLE) // INDOOR - TABLE
                                    {
                                        // A table number that does not parse as an integer skips
                                        // this block, so the order falls through to a regular
                                        // order with a delivery row.
                                        if (!string.IsNullOrEmpty(pedidoFromJsonDeliveryHub.Indoor?.Table) && int.TryParse(pedidoFromJsonDeliveryHub.Indoor.Table, out int codigoMesa))
                                        {
                                            // The flag is set as soon as the table number parses,
                                            // before the table lookup.
                                            atenderViewModel.Model.IntegrarComoMesa = true;
                                            // The open order for this table is looked up through a
                                            // new service factory on Db's connection. An open
                                            // order with a positive code is joined; otherwise a
                                            // new order numbered with the table is created.
                                            var mesa = await new ServiceFactory(Logger, Db.Database.Connection.ConnectionString).CriarVendaHubService().RetornaPedidoEmAberto(codigoMesa);

                                            // A failed lookup throws into the outer catch. That
                                            // catch undoes nothing, because novoPedido is still
                                            // null at this point.
                                            mesa.ThrowWhenFalse();

                                            if (mesa != null && mesa.Model > 0)
                                            {
                                                // The existing open order is loaded through
                                                // PedidoService, and a failure throws into the outer
                                                // catch.
                                                var getPedido = ctx.SelecionarPedido(mesa.Model.GetValueOrDefault());
                                                getPedido.ThrowWhenFalse();

                                                novoPedido = getPedido.Model;
                                                pedidoMesaExistente = true;
                                            }
                                            else
                                            {
                                                // The customer code comes from LocalId when present,
                                                // otherwise from the contact just created.
                                                novoPedido = ctx.CriarNovoPedido(
                                                numero: codigoMesa,
                                                nome: "",
                                                codigoCliente: pedidoFromJsonDeliveryHub.Customer.LocalId ?? contato.CODIGO,
                                                codigoColaborador: codVendedorEntregador,
                                                origem: PedidoOrigens.DELIVERY,
                                                qtdPessoas: 1,
                                                items: null,
                                                codigoUsuario: Settings.CodigoUsuario,
                                                maquinaId: Settings.ObterIdentificadorCompletoMaquina
                                            );
                                            }


                                            // The table order's name becomes the indoor
                                            // observations, cut to 50.
                                            novoPedido.NOME = pedidoFromJsonDeliveryHub.Indoor?.Observations?.Truncate(50);
                                        }
                                    }

                                    // No table order was joined or created, so a regular order
                                    // with a DELIVERY row is built.
                                    if (novoPedido == null)
                                    {
                                        novoPedido = ctx.CriarNovoPedido(
                                               numero: 0,
                                               nome: "",
                                               codigoCliente: pedidoFromJsonDeliveryHub.Customer.LocalId ?? contato.CODIGO,
                                               codigoColaborador: codVendedorEntregador,
                                               origem: PedidoOrigens.DELIVERY,
                                               qtdPessoas: 1,
                                               items: null,
                                               codigoUsuario: Settings.CodigoUsuario,
                                               maquinaId: Settings.ObterIdentificadorCompletoMaquina
                                           );

                                        // The delivery row starts from the customer and address.
                                        // CODIGOENDERECO is null when no address was resolved.
                                        var delivery = new CALVONO.Consumer.Data.Entities.DELIVERY()
                                        {
                                            CODIGOPEDIDO = novoPedido.CODIGO,
                                            NOME = endlog,
                                            CODIGOCONTATO = contato.CODIGO,
                                            CODIGOENDERECO = endereco?.CODIGO.ToInt32OrNull(),
                                            STATUS = "I",
                                            FONEPRINCIPAL = contato.FONEPRINCIPAL,
                                            FONERECADOS = contato.FONERECADOS,
                                            OBSERVACAO = ""
                                        };

                                        // The notes start from ExtraInfo, or from an empty string
                                        // when it is absent.
                                        string observacoes = pedidoFromJsonDeliveryHub?.ExtraInfo ?? "";

                                        // The order type maps to a delivery type code: INDOOR and
                                        // DINEIN to 3, TAKEOUT to 2, and anything else to 1,
                                        // delivery. Times from 99Food are stored as parsed. Times
                                        // from other origins are read as UTC and converted to
                                        // local time. Example: 15:00 sent for an iFood order is
                                        // stored as 12:00 on a machine at UTC-3.
                                        if (pedidoFromJsonDeliveryHub.OrderType == DeliveryIntegration.Domain.Enumerators.OrderType.INDOOR)
                                        {
                                            delivery.CODIGOTIPOENTREGA = 3;
                                            if (pedidoFromJsonDeliveryHub.Origin == (int)OrigemPedidoOnline.NoveNoveFood)
                                                delivery.ENTREGAPREVISTAEM = CALVONO.Common.Helper.ToDateTime(pedidoFromJsonDeliveryHub.Indoor.DeliveryDateTime);
                                            else
                                                delivery.ENTREGAPREVISTAEM = DateTime.SpecifyKind(CALVONO.Common.Helper.ToDateTime(pedidoFromJsonDeliveryHub.Indoor.DeliveryDateTime), DateTimeKind.Utc).ToLocalTime();

                                            // For INDOOR the text starts over, replacing ExtraInfo
                                            // with either a table number or counter pickup,
                                            // followed by the indoor notes.
                                            if (pedidoFromJsonDeliveryHub.Indoor.Mode == INDOOR_TABLE)
                                                observacoes = $"Mesa: {pedidoFromJsonDeliveryHub.Indoor.Table} | {pedidoFromJsonDeliveryHub.Indoor?.Observations}";
                                            else
                                                observacoes = $"Retirada no balcão | {pedidoFromJsonDeliveryHub.Indoor?.Observations}";
                                            delivery.OBSERVACAO = observacoes.Truncate(255);
                                        }
                                        else if (pedidoFromJsonDeliveryHub.OrderType == DeliveryIntegration.Domain.Enumerators.OrderType.DINEIN)
                                        {
                                            delivery.CODIGOTIPOENTREGA = 3;
                                            if (pedidoFromJsonDeliveryHub.Origin == (int)OrigemPedidoOnline.NoveNoveFood)
                                                delivery.ENTREGAPREVISTAEM = CALVONO.Common.Helper.ToDateTime(pedidoFromJsonDeliveryHub.DineIn.DeliveryDateTime);
                                            else
                                                delivery.ENTREGAPREVISTAEM = DateTime.SpecifyKind(CALVONO.Common.Helper.ToDateTime(pedidoFromJsonDeliveryHub.DineIn.DeliveryDateTime), DateTimeKind.Utc).ToLocalTime();
                                        }
                                        else if (pedidoFromJsonDeliveryHub.OrderType == DeliveryIntegration.Domain.Enumerators.OrderType.TAKEOUT)
                                        {
                                            delivery.CODIGOTIPOENTREGA = 2;
                                            if (pedidoFromJsonDeliveryHub.Origin == (int)OrigemPedidoOnline.NoveNoveFood)
                                                delivery.RETIRADAPREVISTAEM = CALVONO.Common.Helper.ToDateTime(pedidoFromJsonDeliveryHub.Takeout.TakeoutDateTime);
                                            else
                                                delivery.RETIRADAPREVISTAEM = DateTime.SpecifyKind(CALVONO.Common.Helper.ToDateTime(pedidoFromJsonDeliveryHub.Takeout.TakeoutDateTime), DateTimeKind.Utc).ToLocalTime();

                                            // For takeout, the takeout notes replace ExtraInfo.
                                            observacoes = pedidoFromJsonDeliveryHub.Takeout?.Observations;
                                            delivery.OBSERVACAO = observacoes.Truncate(255);
                                        }
                                        else
                                        {
                                            // Only delivery orders fill the address columns, the
                                            // freight (0 when the fee is absent) and the dispatch
                                            // flag.
                                            atenderViewModel.Model.Entregar = true;

                                            delivery.CODIGOTIPOENTREGA = 1;
                                            if (pedidoFromJsonDeliveryHub.Origin == (int)OrigemPedidoOnline.NoveNoveFood)
                                                delivery.ENTREGAPREVISTAEM = CALVONO.Common.Helper.ToDateTime(pedidoFromJsonDeliveryHub.DeliveryDetails.DeliveryDateTime);
                                            else
                                                delivery.ENTREGAPREVISTAEM = DateTime.SpecifyKind(CALVONO.Common.Helper.ToDateTime(pedidoFromJsonDeliveryHub.DeliveryDetails.DeliveryDateTime), DateTimeKind.Utc).ToLocalTime();

                                            delivery.BAIRRO = endbai;
                                            delivery.CEP = endcep;
                                            delivery.CIDADE = endcid;
                                            delivery.ENDERECO = endlog2;
                                            delivery.NUMERO = endnum;
                                            delivery.COMPLEMENTO = endcomp;
                                            delivery.REFERENCIA = endref;
                                            delivery.FRETE = pedidoFromJsonDeliveryHub.Total.DeliveryFee ?? 0m;
                                            delivery.UF = enduf;
                                            // Delivery notes are appended to ExtraInfo, with a
                                            // line break only when both are present.
                                            if (!string.IsNullOrWhiteSpace(observacoes))
                                            {
                                                if (!string.IsNullOrWhiteSpace(pedidoFromJsonDeliveryHub.DeliveryDetails?.Observations))
                                                    observacoes += Environment.NewLine;
                                            }
                                            observacoes += pedidoFromJsonDeliveryHub.DeliveryDetails?.Observations;
                                        }

                                        // The preparation start follows the same 99Food versus UTC
                                        // rule as the other times.
                                        if (pedidoFromJsonDeliveryHub.PreparationStartDateTime != null)
                                        {
                                            if (pedidoFromJsonDeliveryHub.Origin == (int)OrigemPedidoOnline.NoveNoveFood)
                                                delivery.PREPAROPREVISTOEM = CALVONO.Common.Helper.ToDateTime(pedidoFromJsonDeliveryHub.PreparationStartDateTime);
                                            else
                                                delivery.PREPAROPREVISTOEM = DateTime.SpecifyKind(CALVONO.Common.Helper.ToDateTime(pedidoFromJsonDeliveryHub.PreparationStartDateTime), DateTimeKind.Utc).ToLocalTime();
                                        }


                                        // For a customer phone starting with 0800, the phone and
                                        // the localizer are added to the notes on a new line.
                                        // Example: notes X become X, a line break, then the phone
                                        // followed by " ID: " and the localizer.
                                        if (!string.IsNullOrEmpty(pedidoFromJsonDeliveryHub.Customer.Phone) && pedidoFromJsonDeliveryHub.Customer.Phone != "")
                                        {
                                            if (pedidoFromJsonDeliveryHub.Customer.Phone.StartsWith("0800"))
                                            {
                                                if (!string.IsNullOrWhiteSpace(observacoes))
                                                    observacoes += Environment.NewLine;

                                                observacoes += $"{pedidoFromJsonDeliveryHub.Customer.Phone.Trim()} ID: {pedidoFromJsonDeliveryHub.Customer.Localizer.Trim()}";
                                            }
                                        }

                                        // The accumulated notes and whatever OBSERVACAO already
                                        // holds are joined with a line break when both exist, and
                                        // the result is cut to 255.
                                        if (!string.IsNullOrWhiteSpace(observacoes) && !string.IsNullOrWhiteSpace(delivery.OBSERVACAO))
                                            observacoes += Environment.NewLine;

                                        observacoes += delivery.OBSERVACAO;

                                        delivery.OBSERVACAO = observacoes.Truncate(255);

                                        // A schedule sets AGENDADO and replaces ENTREGAPREVISTAEM
                                        // with the window start, for any delivery type.
                                        if (pedidoFromJsonDeliveryHub.Schedule != null)
                                        {
                                            delivery.AGENDADO = true;

                                            if (pedidoFromJsonDeliveryHub.Origin == (int)OrigemPedidoOnline.NoveNoveFood)
                                                delivery.ENTREGAPREVISTAEM = CALVONO.Common.Helper.ToDateTime(pedidoFromJsonDeliveryHub.Schedule.DeliveryDateTimeStart);
                                            else
                                                delivery.ENTREGAPREVISTAEM = DateTime.SpecifyKind(CALVONO.Common.Helper.ToDateTime(pedidoFromJsonDeliveryHub.Schedule.DeliveryDateTimeStart), DateTimeKind.Utc).ToLocalTime();
                                        }

                                        // A delivery without an address is still saved. It only
                                        // raises an alert showing the street value received.
                                        if (delivery.CODIGOTIPOENTREGA == 1 && string.IsNullOrEmpty(delivery.ENDERECO))
                                        {
                                            //Toda a ter um caso de homologação que não retornaram os dados de endereços, para precaver implementei um log novo.
                                            Logger?.WriteAlert($"Pedido {delivery.CODIGOPEDIDO} com endereço vazio: '{endlog2}'.");
                                        }

                                        db.DELIVERY.Add(delivery);
                                    }


                                    // The same document rule as MeldaNia applies: digits only, 14
                                    // digits for CNPJ, and CPF for any other length.
                                    if (!string.IsNullOrEmpty(pedidoFromJsonDeliveryHub.Customer.DocumentNumber))
                                    {
                                        var identificacaoNota = new IdentificacaoNota();
                                        var numDocumento = pedidoFromJsonDeliveryHub.Customer.DocumentNumber.SelecionarDigitosNumericos();
                                        switch (numDocumento.Length)
                                        {
                                            case 11:
                                                identificacaoNota.TipoDocumento = CALVONO.Common.Fiscal.TiposDocumentoDestinatario.CPF;
                                                break;
                                            case 14:
                                                identificacaoNota.TipoDocumento = CALVONO.Common.Fiscal.TiposDocumentoDestinatario.CNPJ;
                                                break;
                                            default:
                                                identificacaoNota.TipoDocumento = CALVONO.Common.Fiscal.TiposDocumentoDestinatario.CPF;
                                                break;
                                        }
                                        identificacaoNota.NumeroDocumento = numDocumento;
                                        ctx.AtualizarDocumentos(novoPedido.CODIGO, identificacaoNota);
                                    }

                                    // The delivery fee is stored as 0 when absent. Additional fees
                                    // go to TOTALSERVICO only when the IntegrarTaxaAdicionalIfood
                                    // setting is on; a null fee fails the is > 0 pattern.
                                    novoPedido.VALORENTREGA = pedidoFromJsonDeliveryHub.Total.DeliveryFee ?? 0m;

                                    bool integraTaxaAdicional = new ConfiguracaoService(Logger, db).RetornarConfiguracao<bool>(ParametrosEnum.IntegrarTaxaAdicionalIfood).Model;

                                    if (pedidoFromJsonDeliveryHub.Total.AdditionalFees is > 0 && integraTaxaAdicional)
                                    {
                                        novoPedido.TOTALSERVICO = pedidoFromJsonDeliveryHub.Total.AdditionalFees.ToDecimal();
                                    }

                                    // The contact, order and delivery are committed before the hub
                                    // confirmation, which needs the local order code.
                                    db.SaveChanges();
                                    #endregion Comanda

                                    // A confirmation the platform refuses counts as failed, as
                                    // an exception does.
                                    try
                                    {
                                        // DeliveryHub confirmation happens after the order and
                                        // delivery are saved but before payments and items are
                                        // added. If it fails, everything saved so far is undone
                                        // through orderIntegrationId, except a joined open table
                                        // order, which is kept, and the method returns at
                                        // once. Items and payments are therefore never written for
                                        // an order the hub did not accept.
                                        var ok = await Bloco.DeliveryHub.ConfirmarPedido(order.ID, novoPedido.CODIGO, codigoUsuario, Settings.ObterIdentificadorCompletoMaquina);
                                        if (!ok.Success)
                                            throw new Exception("A plataforma não confirmou o pedido " + order.ID + ".");
                                    }
                                    catch (Exception ex)
                                    {
                                        ContemErros = true;
                                        DesfazerPedidoAndAmarracoes(db, pedidoMesaExistente ? null : novoPedido, orderIntegrationId: order.ID);
                                        atenderViewModel.ErrorMessages.Add("Ocorreu um erro ao confirmar o pedido. Possivelmente o pedido já foi atendido.");
                                        Settings.SalvarAppendLogErro?.Invoke("DeliveryHub.txt", "PedidoOnlineHelper.AtenderPedido.Pedido", ex.RetornaExcecaoDetalhadaComInner());
                                        return atenderViewModel;
                                    }

                                    // The order code is returned to the caller even when payments
                                    // or items fail later.
                                    atenderViewModel.Model.CodigoPedidoIntegrado = novoPedido.CODIGO;

                                    try
                                    {
                                        var habilitaPrevisaoPagamento = new ConfiguracaoService(Logger, db).RetornarConfiguracao<bool>(ParametrosEnum.HabilitaPrevisaoPagamentoDelivery).Model;

                                        if (CALVONO.Common.clsParametros.CodigoCaixaAberto != null || habilitaPrevisaoPagamento)
                                        {
                                            // Methods without a local id cannot be mapped, so they
                                            // start the list shown to the user.
                                            var metodosIfoodListaFormaBandeira = pedidoFromJsonDeliveryHub.Payments.Methods.Where(x => x.LocalId == null).ToList();

                                            // Mapped payments are added only when additional fees
                                            // are integrated or there are none. Example: a 2.00
                                            // additional fee with the setting off skips all mapped
                                            // payments; the benefits below are still processed.
                                            if (integraTaxaAdicional || pedidoFromJsonDeliveryHub.Total == null || (pedidoFromJsonDeliveryHub.Total.AdditionalFees ?? 0) <= 0)
                                            {
                                                foreach (var metodopagamento in pedidoFromJsonDeliveryHub.Payments.Methods.Where(r => r.Value>0 && r.LocalId!=null))
                                                {
                                                    // Zero-value methods are skipped, and a method that
                                                    // AdicionarPagamentoFromDeliveryHub refuses joins
                                                    // the unmapped list.
                                                    if (!IFood.AdicionarPagamentoFromDeliveryHub(novoPedido.CODIGO, codigoCaixa, metodopagamento, habilitaPrevisaoPagamento, db))
                                                    {
                                                        metodosIfoodListaFormaBandeira.Add(metodopagamento);
                                                    };

                                                }

                                                // Payments added in the loop are saved together.
                                                db.SaveChanges();
                                            }

                                            // Benefits are split by sponsor. MERCHANT amounts add
                                            // up into TOTALDESCONTO, which replaces any earlier
                                            // discount. Every other positive sponsorship becomes a
                                            // prepaid online voucher payment. Example: MERCHANT 5
                                            // and another sponsor 3 give a discount of 5 and a
                                            // voucher of 3.
                                            var metodosIfoodListaBeneficios = pedidoFromJsonDeliveryHub.Benefits;

                                            if (metodosIfoodListaBeneficios?.Count > 0)
                                            {
                                                decimal valortotalmerchant = 0;

                                                foreach (var item in metodosIfoodListaBeneficios)
                                                {
                                                    foreach (var s in item.SponsorshipValues)
                                                    {
                                                        if (s.Name == "MERCHANT" && s.Value > 0)
                                                        {
                                                            valortotalmerchant += s.Value;
                                                        }
                                                        else if (s.Value > 0)
                                                        {
                                                            var metodopagamento = new Method()
                                                            {
                                                                Type = "ONLINE",
                                                                Prepaid = true,
                                                                LocalId = (int)DeliveryIntegration.Domain.EnumsConsumer.FormasPagamento.Voucher,
                                                                Card = new Card()
                                                                {
                                                                    Brand = "Voucher"
                                                                },
                                                                Value = s.Value
                                                            };

                                                            if (!IFood.AdicionarPagamentoFromDeliveryHub(novoPedido.CODIGO, codigoCaixa, metodopagamento, habilitaPrevisaoPagamento, db))
                                                            {
                                                                metodosIfoodListaFormaBandeira.Add(metodopagamento);
                                                            };
                                                        }
                                                    }
                                                }

                                                if (valortotalmerchant > 0)
                                                {
                                                    novoPedido.TOTALDESCONTO = valortotalmerchant;
                                                }

                                                db.SaveChanges();
                                            }

                                            // Unmapped methods produce one message built by IFood,
                                            // whatever platform the order came from.
                                            if (metodosIfoodListaFormaBandeira.Count > 0)
                                            {
                                                atenderViewModel.ErrorMessages.Add(IFood.ObterMensagemFormasNaoEncontradasDeliveryHub(metodosIfoodListaFormaBandeira));
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Payment errors are reported and logged to
                                        // DeliveryHub.txt. The order and its hub confirmation
                                        // stay.
                                        atenderViewModel.ErrorMessages.Add(PedidoOnlineRes.ImpossivelIntegrarPagamentosAutomaticamente);

                                        Settings.SalvarAppendLogErro?.Invoke("DeliveryHub.txt", "PedidoOnlineHelper.AtenderPedido.Pagamento", ex.RetornaExcecaoDetalhadaComInner());
                                    }

                                    try
                                    {
                                        // Hub items are mapped by LocalId, the local product
                                        // detail, and by ItemTypeForConsumer. Items or sub-items
                                        // that cannot be mapped are collected for the user.
                                        var itensInvalidosDeliveryHub = new List<Item>();
                                        var itensSemEstoqueDeliveryHub = new List<ItemSemEstoque>();

                                        foreach (var item in pedidoFromJsonDeliveryHub.Items)
                                        {
                                            try
                                            {
                                                var itensPedido = new List<CALVONO.Consumer.Data.Entities.ITENSPEDIDO>();
                                                // An item without LocalId cannot be mapped, so it is
                                                // listed invalid as a whole.
                                                if (item.LocalId != null)
                                                {
                                                    var itemPedido = new CALVONO.Consumer.Data.Entities.ITENSPEDIDO();
                                                    itemPedido.QUANTIDADE = item.Quantity;
                                                    itemPedido.VALORUNITARIO = item.UnitPrice;
                                                    itemPedido.CODIGOPRODUTODETALHE = (int)item.LocalId;
                                                    // The product detail is loaded by code without the
                                                    // deleted-row filter used on the MeldaNia path.
                                                    itemPedido.PRODUTODETALHE = db.PRODUTODETALHE.FirstOrDefault(x => x.CODIGO == item.LocalId);
                                                    itemPedido.ITEMPEDIDOPAI = null;
                                                    itemPedido.DETALHES = item.Observations;
                                                    itemPedido.CODIGOPEDIDOORIGEM = (int)PedidoOrigens.DELIVERY;

                                                    // Non-simple items with a positive LocalId lead the
                                                    // list as the parent entry. A SIMPLE item is not
                                                    // added itself; only its pizza sub-items are.
                                                    if (item.LocalId > 0 && item.ItemTypeForConsumer != ItemTypeForConsumer.SIMPLE)
                                                    {
                                                        itensPedido.Insert(0, itemPedido);
                                                    }

                                                    // For a combo, combo sub-items become entries tied
                                                    // to the combo, with their decorative sub-items
                                                    // nested in that entry. Decorative sub-items of the
                                                    // combo itself are nested in the combo. Sub-items of
                                                    // other types are skipped, and those without LocalId
                                                    // are listed invalid.
                                                    if (item.ItemTypeForConsumer == ItemTypeForConsumer.COMBO)
                                                    {
                                                        foreach (var subitem in item.SubItens)
                                                        {
                                                            if (subitem.LocalId != null && subitem.Quantity > 0)
                                                            {
                                                                if (subitem.ItemTypeForConsumer == ItemTypeForConsumer.COMBO)
                                                                {
                                                                    itensPedido.Add(new CALVONO.Consumer.Data.Entities.ITENSPEDIDO()
                                                                    {
                                                                        QUANTIDADE = subitem.Quantity,
                                                                        VALORUNITARIO = subitem.UnitPrice,
                                                                        CODIGOPRODUTODETALHE = (int)subitem.LocalId,
                                                                        PRODUTODETALHE = db.PRODUTODETALHE.FirstOrDefault(x => x.CODIGO == subitem.LocalId),
                                                                        ITEMPEDIDOPAI = itemPedido,
                                                                        DETALHES = subitem.Observations,
                                                                        CODIGOPEDIDOORIGEM = (int)PedidoOrigens.DELIVERY
                                                                    });

                                                                    // A null SubItens list is replaced by an empty one,
                                                                    // so the loop below runs zero times.
                                                                    if (subitem.SubItens == null)
                                                                    {
                                                                        subitem.SubItens = new List<Item>();
                                                                    }

                                                                    foreach (var subsubitem in subitem.SubItens)
                                                                    {
                                                                        if (subsubitem.LocalId != null && subsubitem.Quantity > 0)
                                                                        {
                                                                            if (subsubitem.ItemTypeForConsumer == ItemTypeForConsumer.DECORATIVE_ITEM)
                                                                            {
                                                                                itensPedido.Last().ITENSPEDIDOFILHOS.Add(new CALVONO.Consumer.Data.Entities.ITENSPEDIDO()
                                                                                {
                                                                                    QUANTIDADE = subsubitem.Quantity,
                                                                                    VALORUNITARIO = subsubitem.UnitPrice,
                                                                                    CODIGOPRODUTODETALHE = (int)subsubitem.LocalId,
                                                                                    PRODUTODETALHE = db.PRODUTODETALHE.FirstOrDefault(x => x.CODIGO == subsubitem.LocalId),
                                                                                    ITEMPEDIDOPAI = itensPedido.Last(),
                                                                                    DETALHES = subsubitem.Observations,
                                                                                    CODIGOPEDIDOORIGEM = (int)PedidoOrigens.DELIVERY
                                                                                });
                                                                                continue;
                                                                            }
                                                                        }
                                                                        if (subsubitem.LocalId == null)
                                                                        {
                                                                            itensInvalidosDeliveryHub.Add(subsubitem);
                                                                        }
                                                                    }
                                                                }
                                                                else if (subitem.ItemTypeForConsumer == ItemTypeForConsumer.DECORATIVE_ITEM)
                                                                {
                                                                    itemPedido.ITENSPEDIDOFILHOS.Add(new CALVONO.Consumer.Data.Entities.ITENSPEDIDO()
                                                                    {
                                                                        QUANTIDADE = subitem.Quantity,
                                                                        VALORUNITARIO = subitem.UnitPrice,
                                                                        CODIGOPRODUTODETALHE = (int)subitem.LocalId,
                                                                        PRODUTODETALHE = db.PRODUTODETALHE.FirstOrDefault(x => x.CODIGO == subitem.LocalId),
                                                                        ITEMPEDIDOPAI = itemPedido,
                                                                        DETALHES = subitem.Observations,
                                                                        CODIGOPEDIDOORIGEM = (int)PedidoOrigens.DELIVERY
                                                                    });
                                                                }
                                                                // Every sub-item with a LocalId and positive
                                                                // quantity ends its processing here, whatever its
                                                                // type.
                                                                continue;
                                                            }

                                                            if (subitem.LocalId == null)
                                                            {
                                                                itensInvalidosDeliveryHub.Add(subitem);
                                                            }
                                                        }
                                                    }
                                                    else if (item.ItemTypeForConsumer == ItemTypeForConsumer.PIZZAS)
                                                    {
                                                        // For a pizza, decorative sub-items are nested in
                                                        // the pizza without ITEMPEDIDOPAI, and fractions
                                                        // become entries tied to the pizza. A fraction's
                                                        // decorative items are nested in that fraction's
                                                        // entry, which is the last one added.
                                                        foreach (var subitem in item.SubItens)
                                                        {
                                                            if (subitem.LocalId != null && subitem.Quantity > 0)
                                                            {
                                                                if (subitem.ItemTypeForConsumer == ItemTypeForConsumer.DECORATIVE_ITEM)
                                                                {
                                                                    itemPedido.ITENSPEDIDOFILHOS.Add(new CALVONO.Consumer.Data.Entities.ITENSPEDIDO()
                                                                    {
                                                                        QUANTIDADE = subitem.Quantity,
                                                                        VALORUNITARIO = subitem.UnitPrice,
                                                                        CODIGOPRODUTODETALHE = (int)subitem.LocalId,
                                                                        PRODUTODETALHE = db.PRODUTODETALHE.FirstOrDefault(x => x.CODIGO == subitem.LocalId),
                                                                        DETALHES = subitem.Observations,
                                                                        CODIGOPEDIDOORIGEM = (int)PedidoOrigens.DELIVERY
                                                                    });
                                                                }
                                                                else if (subitem.ItemTypeForConsumer == ItemTypeForConsumer.FRACAO)
                                                                {
                                                                    itensPedido.Add(new CALVONO.Consumer.Data.Entities.ITENSPEDIDO()
                                                                    {
                                                                        QUANTIDADE = subitem.Quantity,
                                                                        VALORUNITARIO = subitem.UnitPrice,
                                                                        CODIGOPRODUTODETALHE = (int)subitem.LocalId,
                                                                        PRODUTODETALHE = db.PRODUTODETALHE.FirstOrDefault(x => x.CODIGO == subitem.LocalId),
                                                                        ITEMPEDIDOPAI = itemPedido,
                                                                        DETALHES = subitem.Observations,
                                                                        CODIGOPEDIDOORIGEM = (int)PedidoOrigens.DELIVERY
                                                                    });

                                                                    foreach (var subitemAux in subitem.SubItens)
                                                                    {
                                                                        if (subitemAux.LocalId != null)
                                                                        {
                                                                            if (subitemAux.ItemTypeForConsumer == ItemTypeForConsumer.DECORATIVE_ITEM)
                                                                            {
                                                                                // The last entry is the fraction just added, since
                                                                                // nothing else is appended in between.
                                                                                var lastSubItem = itensPedido.LastOrDefault();

                                                                                if (lastSubItem != null)
                                                                                {
                                                                                    lastSubItem.ITENSPEDIDOFILHOS.Add(new CALVONO.Consumer.Data.Entities.ITENSPEDIDO()
                                                                                    {
                                                                                        QUANTIDADE = subitemAux.Quantity,
                                                                                        VALORUNITARIO = subitemAux.UnitPrice,
                                                                                        CODIGOPRODUTODETALHE = (int)subitemAux.LocalId,
                                                                                        PRODUTODETALHE = db.PRODUTODETALHE.FirstOrDefault(x => x.CODIGO == subitemAux.LocalId),
                                                                                        DETALHES = subitemAux.Observations,
                                                                                        CODIGOPEDIDOORIGEM = (int)PedidoOrigens.DELIVERY
                                                                                    });
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else if (item.Quantity > 0)
                                                            {
                                                                // A sub-item without LocalId or quantity is listed
                                                                // invalid only when the pizza itself has a positive
                                                                // quantity.
                                                                itensInvalidosDeliveryHub.Add(subitem);
                                                            }
                                                        }
                                                    }
                                                    else if (item.ItemTypeForConsumer == ItemTypeForConsumer.SIMPLE)
                                                    {
                                                        // For a simple item, only pizza-type sub-items are
                                                        // kept, as independent entries with no parent.
                                                        foreach (var subitem in item.SubItens)
                                                        {
                                                            if (subitem.LocalId != null && subitem.Quantity > 0)
                                                            {
                                                                if (subitem.ItemTypeForConsumer == ItemTypeForConsumer.PIZZAS)
                                                                {
                                                                    itensPedido.Add(new CALVONO.Consumer.Data.Entities.ITENSPEDIDO()
                                                                    {
                                                                        QUANTIDADE = subitem.Quantity,
                                                                        VALORUNITARIO = subitem.UnitPrice,
                                                                        CODIGOPRODUTODETALHE = (int)subitem.LocalId,
                                                                        PRODUTODETALHE = db.PRODUTODETALHE.FirstOrDefault(x => x.CODIGO == subitem.LocalId),
                                                                        ITEMPEDIDOPAI = null,
                                                                        DETALHES = subitem.Observations,
                                                                        CODIGOPEDIDOORIGEM = (int)PedidoOrigens.DELIVERY
                                                                    });
                                                                }
                                                            }
                                                        }
                                                    }

                                                    if (itensPedido?.Count > 0)
                                                    {
                                                        // The quantity argument is the first entry's
                                                        // quantity, or 1 when that is 0. With a parent in
                                                        // front, this is the parent's quantity.
                                                        itensSemEstoqueDeliveryHub.AddRange(ctx.AdicionarItemPedido(itensPedido, itensPedido?.FirstOrDefault()?.QUANTIDADE == 0 ? 1 : itensPedido.FirstOrDefault().QUANTIDADE.ToDecimal(), novoPedido.CODIGO, null, CALVONO.Common.clsParametros.AgruparItens == "S", Settings.CodigoUsuario, null, true, false, null).Model);
                                                    }
                                                    else
                                                    {
                                                        // An item that produced no entries, such as a SIMPLE
                                                        // item without pizza sub-items, is listed invalid.
                                                        itensInvalidosDeliveryHub.Add(item);
                                                    }
                                                }
                                                else
                                                {
                                                    itensInvalidosDeliveryHub.Add(item);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                itensInvalidosDeliveryHub.Add(item);
                                                Settings.SalvarAppendLogErro?.Invoke("IfoodItensInvalidos.txt", "frmAtenderPedido.btnAtender_Click", ex.RetornaExcecaoDetalhadaComInner());
                                            }
                                        }

                                        // Unlike MeldaNia, no queue row status is kept here. The
                                        // result only drives the message and whether the order
                                        // screen opens.
                                        if (itensSemEstoqueDeliveryHub.Count == 0 && itensInvalidosDeliveryHub.Count == 0)
                                        {
                                            db.SaveChanges();
                                            atenderViewModel.Model.AbrirPedido = !autoImprimirCozinha;
                                        }
                                        else
                                        {
                                            string informacaoExtra = " ";
                                            if (itensSemEstoqueDeliveryHub.Count > 0)
                                            {
                                                informacaoExtra = informacaoExtra + PedidoOnlineRes.ItensSemEstoqueNaoForamAdicionados + " ";
                                                atenderViewModel.Model.ItensSemEstoque = itensSemEstoqueDeliveryHub;
                                            }

                                            if (itensInvalidosDeliveryHub.Count > 0)
                                            {
                                                informacaoExtra = informacaoExtra + PedidoOnlineRes.ItensInvalidosNaoForamAdicionados + " ";
                                                atenderViewModel.Model.ItensInvalidosDeliveryHub = itensInvalidosDeliveryHub;
                                            }

                                            atenderViewModel.Message = informacaoExtra.Trim();
                                            atenderViewModel.Model.AbrirPedido = true;
                                        }

                                        // Saved again before VendaHub recalculates the totals
                                        // without its own transaction.
                                        db.SaveChanges();

                                        var vendathubSrv = SrvFactory?.CriarVendaHubService();

                                        var atualizaparam = new AtualizacaoValorParam();
                                        atualizaparam.IniciarTransacao = false;

                                        vendathubSrv.AtualizarValores(novoPedido.CODIGO, atualizaparam);
                                    }
                                    catch (Exception ex)
                                    {
                                        atenderViewModel.ErrorMessages.Add(PedidoOnlineRes.ImpossivelIntegrarItensAutomaticamente);

                                        Settings.SalvarAppendLogErro?.Invoke("DeliveryHub.txt", "PedidoOnlineHelper.AtenderPedido.Itens", ex.RetornaExcecaoDetalhadaComInner());
                                    }

                                    // Success is true even when ErrorMessages or Message carry
                                    // payment or item warnings.
                                    atenderViewModel.Success = true;
                                }
                                else
                                {
                                    try
                                    {
                                        // Already imported rows are only confirmed, with no local
                                        // order code. novoPedido is still null, so on failure
                                        // DesfazerPedidoAndAmarracoes does nothing, and only the
                                        // flag, the message and the log entry remain.
                                        var ok = await Bloco.DeliveryHub.ConfirmarPedido(order.ID, null, codigoUsuario, Settings.ObterIdentificadorCompletoMaquina);
                                        if (!ok.Success)
                                            throw new Exception("A plataforma não confirmou o pedido " + order.ID + ".");

                                        atenderViewModel.Model.AbrirPedido = false;
                                        atenderViewModel.Success = true;
                                        return atenderViewModel;
                                    }
                                    catch (Exception ex)
                                    {
                                        ContemErros = true;
                                        DesfazerPedidoAndAmarracoes(db, novoPedido, orderIntegrationId: order.ID);
                                        atenderViewModel.ErrorMessages.Add("Ocorreu um erro ao confirmar o pedido. Possivelmente o pedido já foi atendido.");
                                        Settings.SalvarAppendLogErro?.Invoke("DeliveryHub.txt", "PedidoOnlineHelper.AtenderPedido.Pedido", ex.RetornaExcecaoDetalhadaComInner());
                                        return atenderViewModel;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Unexpected errors log the integrated code, if any, and undo the
                                // order through the hub id unless it was a joined table order,
                                // then report failure.
                                ContemErros = true;
                                Logger?.WriteAlert($"Pedido integrado: {atenderViewModel?.Model?.CodigoPedidoIntegrado}");
                                Logger?.WriteException(ex);
                                Settings.SalvarAppendLogErro?.Invoke("DeliveryHub.txt", "PedidoOnlineHelper.AtenderPedido.Geral", ex.RetornaExcecaoDetalhadaComInner());

                                DesfazerPedidoAndAmarracoes(db, pedidoMesaExistente ? null : novoPedido, orderIntegrationId: order.ID);

                                atenderViewModel.Success = false;
                                atenderViewModel.ErrorMessage = PedidoOnlineRes.ImpossivelLancarPedidoAutomaticamente;
                            }
                        }
                    }

                    break;
                #endregion Conversão
                // Origins other than MeldaNia and DeliveryHub are not handled and return the view
                // model as built.
                default:
                    return atenderViewModel;
            }
            return atenderViewModel;
        }
        #endregion Atendimento

        #region Possui código de integração por origem
        /// <summary>
        /// Checks for any active link of this contact to the given origin. It opens its own
        /// context, so links added but not yet saved in the caller's context are not seen.
        /// </summary>
        private bool PossuiCodigoIntegracao(int codigoContato, string origem)
        {
            using (var db = new ConsumerContext(Settings.Conexao))
            {
                return db.CLIENTEINTEGRACAO
                    .Any(x => x.CODIGOCONTATO == codigoContato &&
                              x.ORIGEM == origem &&
                              !x.DATADELETE.HasValue);
            }
        }
        #endregion Possui código de integração por origem

        #region Desfazer Pedido e Amarrações
        /// <summary>
        /// Undoes an imported order and does nothing at all when the order is null. Otherwise it
        /// passes the order and its item list to ExcluirPedido, puts the given iFood or MeldaNia
        /// queue row back in an importable state, and saves. It then undoes the hub attendance when
        /// the order is a hub order and an id is given, deletes active payments, saves again, and
        /// reverses fidelity use. Exceptions are logged and set ContemErros but are not rethrown,
        /// so callers continue with their own error reporting.
        /// </summary>
        public void DesfazerPedidoAndAmarracoes(ConsumerContext db, PEDIDOS novoPedido, IFOODPEDIDO pedidoIfood = null, MELDANIAPEDIDO pedidoMeldaNia = null, int? orderIntegrationId = null)
        {
            var ctx = new PedidoService(null, db);
            var fidelidadeSrv = SrvFactory?.CriarFidelidadeService();
            try
            {

                if (novoPedido != null)
                {
                    // Settings.CodigoUsuario is passed twice, along with the reason text for
                    // online orders that were not integrated.
                    ctx.ExcluirPedido(novoPedido, Settings.CodigoUsuario, Settings.CodigoUsuario, PedidoOnlineRes.ExclusaoPedidoNaoIntegradoOnLine, novoPedido.ITENSPEDIDO.Listar().ToList());

                    if (pedidoIfood != null)
                    {
                        pedidoIfood.CODIGOPEDIDOCONSUMER = null;
                        pedidoIfood.STATUS = "PLACED"; // Novamente no estado de importação (Inconsistente)
                        pedidoIfood.STATUSITENS = "I";
                    }

                    if (pedidoMeldaNia != null)
                    {
                        pedidoMeldaNia.CODIGOPEDIDOCONSUMER = null;
                        pedidoMeldaNia.STATUS = "3"; // 3: Novos Pedidos (Novamente na fila)
                        // STATUSITENS is cleared to null here, while the iFood row returns to I.
                        pedidoMeldaNia.STATUSITENS = null;
                    }

                    db.SaveChanges();

                    // The hub record is undone only after the local deletion is saved, and only
                    // when the caller passed the hub id.
                    if (novoPedido.IsDeliveryHub() && orderIntegrationId.HasValue)
                    {
                        Bloco.DeliveryHubData.DesfazerAtendimentoPedido(novoPedido.CODIGO, orderIntegrationId.ToInt32());
                    }

                    // Active payments are deleted with the same reason text.
                    if (novoPedido.PAGAMENTOS.Any(a => !a.DATADELETE.HasValue))
                    {
                        foreach (var pagamento in novoPedido.PAGAMENTOS.Where(p => !p.DATADELETE.HasValue))
                        {
                            pagamento.Excluir(db, Settings.CodigoUsuario, PedidoOnlineRes.ExclusaoPedidoNaoIntegradoOnLine);
                        }
                    }
                    db.SaveChanges();

                    var estornoParams = new Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels.EstornoExtratoParam
                    {
                        CodigoUsuario = Settings.CodigoUsuario,
                        Motivo = PedidoOnlineRes.ExclusaoPedidoNaoIntegradoOnLine
                    };

                    // A failed fidelity reversal is only logged; the rest of the undo has already
                    // been saved.
                    var retEstornoFidelidade = fidelidadeSrv.EstornarResgatePedidoCancelado(novoPedido.CODIGO, estornoParams);
                    if (!retEstornoFidelidade.Success)
                    {
                        Logger?.WriteError("Ocorreu um erro ao realizar estorno do fidelidade");
                    }
                }
            }
            catch (Exception ex)
            {
                ContemErros = true;
                Logger?.WriteException(ex);
            }
        }
        #endregion Desfazer Pedido e Amarrações

        #region Excluir pedido automático
        /// <summary>
        /// Deletes an open order automatically, using the inherited Db. Finished orders are refused
        /// with a message. When cancelarSemAbrirTela is false, it returns before any change with an
        /// empty ErrorMessage and Success still false, which is how the caller tells this case
        /// apart from the refusal. Otherwise it deletes payments, passes the order with its
        /// stock-controlled items to ExcluirPedido, and reverses any fidelity use.
        /// </summary>
        public ExecutionResponse ExcluirAutomatico(int codigoPedido, int codigoUsuario, bool cancelarSemAbrirTela)
        {
            var result = new ExecutionResponse() { Success = false };

            try
            {
                var fidelidadeSrv = SrvFactory?.CriarFidelidadeService();

                try
                {
                    var pedido = this.Db.PEDIDOS.FirstOrDefault(x => x.CODIGO == codigoPedido);

                    this.Db.RefreshEntity(pedido);


                    //Valida se o pedido que será excluído está finalizado.
                    if (!pedido.EstaAberto)
                    {
                        //Caso esteja finalizado, irá retorna execução sem excluir o pedido.
                        result.ErrorMessage = "Pedidos finalizados não podem ser excluídos automaticamente.";
                        return result;
                    }

                    //Caso não seja para forçar a saída sem abrir tela, o retorno será com sucesso com a mesagem vazia e assim fica por conta do chamador apresentar a tela.
                    if (!cancelarSemAbrirTela)
                    {
                        result.ErrorMessage = "";
                        return result;
                    }

                    // Active payments are deleted before the order.
                    if (pedido.PAGAMENTOS.Any(s => !s.DATADELETE.HasValue))
                    {
                        foreach (var pagamento in pedido.PAGAMENTOS.Where(p => !p.DATADELETE.HasValue))
                        {
                            pagamento.Excluir(this.Db, codigoUsuario);
                        }
                    }

                    // The items passed to ExcluirPedido are those whose product detail, or any
                    // item in its recipe sheet, controls stock.
                    var itensPedidoComEstoqueControlado = this.Db.ITENSPEDIDO.Where(i => i.CODIGOPEDIDO == codigoPedido && (i.PRODUTODETALHE.ESTOQUECONTROLADO || i.PRODUTODETALHE.ITENSDAFICHA.Any(f => f.PRODUTODETALHEITEM.ESTOQUECONTROLADO))).ToList();

                    //Inicia levamento do estorno do histórico de estoque.
                    var pedidoService = new PedidoService(null, this.Db);
                    pedidoService.ExcluirPedido(pedido, codigoUsuario, codigoUsuario, "Exclusão automática", itensPedidoComEstoqueControlado);

                    // Fidelity is reversed when a campaign extract points to one of the order's
                    // items or to the order itself.
                    var codigoItens = pedido.ITENSPEDIDO.Select(s => s.CODIGO).ToList();
                    bool existeCampanhaExtrato = this.Db.CAMPANHAEXTRATO.Any(a => !a.DATADELETE.HasValue && codigoItens.Contains(a.CODIGOITEMPEDIDO ?? 0));
                    //Estorna o caso pedido tenha utilizado o fidelidade.
                    if (existeCampanhaExtrato || pedido.CAMPANHAEXTRATO.Any())
                    {
                        var estornoParams = new Consumer.ServiceAbstractions.Services.Promocoes.FidelidadeModels.EstornoExtratoParam
                        {
                            CodigoUsuario = codigoUsuario,
                            Motivo = "Exclusão automática"
                        };
                        // A failed reversal throws into the catch below, like any other error in
                        // the deletion.
                        fidelidadeSrv.EstornarResgatePedidoCancelado(pedido.CODIGO, estornoParams).ThrowWhenFalse();
                    }

                    result.Success = true;
                }
                catch (Exception)
                {
                    // ConsumerContext.UndoingChangesDbContextLevel is applied to Db, and the
                    // exception is rethrown to the outer catch, which turns it into the returned
                    // error.
                    ContemErros = true;
                    ConsumerContext.UndoingChangesDbContextLevel(this.Db);
                    throw;
                }
            }
            catch (Exception ex)
            {
                ContemErros = true;
                // The innermost exception message is returned and logged on one line, with a size
                // limit of 40000.
                result.ErrorMessage = ex.GetInnerMostExceptionMessage();
                result.Exception = ex;
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.ExcluirAutomatico", result.ErrorMessage?.RemoverQuebraLinha(" "), 40000);
            }

            return result;
        }
        #endregion Excluir pedido automático

        #region DeliveryHub
        /// <summary>
        /// Cancela a entrega do pedido.
        /// </summary>
        /// <param name="codigoOrderIntegration">Código da tabela ORDERINTEGRATION (será codificado no endpoint)</param>
        /// <returns>Retorno da execução.</returns>
        public async Task<IExecutionResponse> CancelarEntregaDeliveryHub(int codigoOrderIntegration, bool cancelarPedido, CancelamentoPedidoParam cancelarParam)
        {
            // Sends one cancellation request to the hub: the whole order when cancelarPedido is
            // true, otherwise just the courier. cancelarParam is used only for the whole-order
            // request. Network, timeout and task-cancellation errors become user messages, and
            // only the general catch keeps the exception. If the call throws, the initial failed
            // response is what gets returned.
            IExecutionResponse result = new ExecutionResponse() { Success = false };

            try
            {
                if (cancelarPedido)
                {
                    result = await Bloco.DeliveryHub.SolicitarCancelamentoPedidoAsync(codigoOrderIntegration, cancelarParam);
                }
                else
                {
                    result = await Bloco.DeliveryHub.CancelarEntregador(codigoOrderIntegration);
                }

                // Only a successful reply gets the confirmation text.
                if (result.Success)
                {
                    result.Message = "Cancelamento solicitado com sucesso.";
                }
            }
            catch (HttpRequestException httpEx)
            {
                result.ErrorMessage = "Erro na requisição HTTP ao solicitar o cancelamento do pedido. Verifique sua internet e tente novamente mais tarde.";
                // All four catches write to DeliveryHub.txt under the same tag, with line breaks
                // replaced and a size limit of 40000.
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.AutorizarTokenAcesso", httpEx.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (TimeoutException timeoutEx)
            {
                result.ErrorMessage = "Tempo de espera foi excedido ao solicitar o cancelamento do pedido. Verifique sua internet e tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.AutorizarTokenAcesso", timeoutEx.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (OperationCanceledException cancelEx)
            {
                result.ErrorMessage = "Task foi cancelada ao solicitar o cancelamento do pedido. Tente novamente mais tarde.";
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.AutorizarTokenAcesso", cancelEx.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.GetInnerMostExceptionMessage();
                result.Exception = ex;
                Settings.SalvarAppendLogComLimite?.Invoke("DeliveryHub.txt", "PedidoOnlineService.AutorizarTokenAcesso", ex.RetornaExcecaoDetalhadaComInner()?.RemoverQuebraLinha(" "), 40000);
            }

            return result;
        }
        #endregion DeliveryHub

        #region LimparFila
        /// <summary>
        /// Clears the pending queue. Rows from iFood and MeldaNia that were never taken are
        /// soft-deleted, pending iFood cancellations are closed, and hub orders are resolved or
        /// cancelled. Orders listed in FilaAgendados are always kept.
        /// </summary>
        public async Task<IExecutionResponse> LimparFilaAsync(LimpezaFilaParam param)
        {
            // Local rows are marked first and saved once, and the hub requests follow. A failure
            // in the hub part still leaves the local changes saved, and any exception is returned
            // as a failed ExecutionResponse.
            try
            {
                #region Cancelamento automatico do IFood:
                // preciso ir atualiza o status na tabela local Ifood
                foreach (var pedido in Db.IFOODPEDIDO.Where(p => p.CODIGOPEDIDOCONSUMER == null && p.DATADELETE == null))
                {
                    // iFood rows are matched against the scheduled list by CODIGOPEDIDOIFOOD. A
                    // deleted row gets the cleanup note appended after a space, or as its only
                    // note.
                    if (!param.FilaAgendados.Any(a => a.CodigoPedido == pedido.CODIGOPEDIDOIFOOD))
                    {
                        pedido.DATADELETE = DateTime.Now;

                        if (string.IsNullOrEmpty(pedido.OBSERVACOES))
                        {
                            pedido.OBSERVACOES = param.Observacao;
                        }
                        else
                        {
                            pedido.OBSERVACOES += " " + param.Observacao;
                        }
                    }
                }

                //cancelar solicitado
                foreach (var pedido in Db.IFOODPEDIDO.Where(p => p.CANCELAMENTOSTATUS == "Solicitado"))
                {
                    // This pass selects by cancellation status alone, so rows already taken or
                    // already deleted are included. Each gets DATADELETE, the note, and the status
                    // Resolvido.
                    if (!param.FilaAgendados.Any(a => a.CodigoPedido == pedido.CODIGOPEDIDOIFOOD))
                    {
                        pedido.DATADELETE = DateTime.Now;

                        if (string.IsNullOrEmpty(pedido.OBSERVACOES))
                        {
                            pedido.OBSERVACOES = param.Observacao;
                        }
                        else
                        {
                            pedido.OBSERVACOES += " " + param.Observacao;
                        }

                        pedido.CANCELAMENTOSTATUS = "Resolvido";
                    }
                }
                #endregion Cancelamento automatico do IFood

                #region Cancelamento automatico do MeldaNia:
                foreach (var pedido in Db.MELDANIAPEDIDO.Where(p => p.CODIGOPEDIDOCONSUMER == null && p.DATADELETE == null))
                {
                    // MeldaNia rows are matched against the scheduled list by GUIDPEDIDOMELDANIA
                    // rather than the numeric code.
                    if (!param.FilaAgendados.Any(a => a.CodigoPedido == pedido.GUIDPEDIDOMELDANIA))
                    {
                        pedido.DATADELETE = DateTime.Now;

                        if (string.IsNullOrEmpty(pedido.OBSERVACOES))
                        {
                            pedido.OBSERVACOES = param.Observacao;
                        }
                        else
                        {
                            pedido.OBSERVACOES += " " + param.Observacao;
                        }
                    }
                }

                #endregion Cancelamento automatico do MeldaNia

                // One save covers all three local passes.
                Db.SaveChanges();

                // Only hub entries that are still new or cancelled are cleaned up.
                string[]? statusdh = new string[] { "Novo pedido", "Cancelado" };

                #region Cancelar todos os DeliveryHub em aberto que não foram atendidos:
                // iFood and 99Food entries are resolved through DeliveryHubData, and their results
                // are not checked.
                foreach (var pedido in param.Fila.Where(p => p.OrigemPedido == OrigemPedidoOnline.DeliveryHub && (p.ProviderId == (int?)OrigemPedidoOnline.iFood || p.ProviderId == (int?)OrigemPedidoOnline.NoveNoveFood) && statusdh.Contains(p.Status)))
                {
                    if (!param.FilaAgendados.Any(a => a.CodigoPedido == pedido.CodigoPedido))
                    {
                        Bloco.DeliveryHubData.ResolverPedido(pedido.CodigoPedido.ToInt32());
                    }
                }

                #endregion Cancelar todos os DeliveryHub em aberto que não foram atendidos:

                #region Cancelar todos os pedidos lancados que não forams solicitar o cancelamento:
                var cancelparam = new CancelamentoPedidoParam() { TipoCancelamento = null, Motivo = "Atendimento recusado" };
                // Custom-provider entries, those with ProviderId at or above the custom start
                // code, get a cancellation request with the reason Atendimento recusado. A null
                // ProviderId fails the comparison and is skipped.
                foreach (var pedido in param.Fila
                    .Where(p => p.OrigemPedido == OrigemPedidoOnline.DeliveryHub && p.ProviderId >= ConstantesPedidoOnline.CodigoInicialProviderDeliveryCustom && statusdh.Contains(p.Status)))
                {
                    if (!param.FilaAgendados.Any(a => a.CodigoPedido == pedido.CodigoPedido))
                    {
                        // Requests run one after another, so a request that throws stops the
                        // remaining ones through the catch.
                        await Bloco.DeliveryHub.SolicitarCancelamentoPedidoAsync(pedido.CodigoPedido.ToInt32(), cancelparam);
                    }
                }
                #endregion Cancelar todos os pedidos lancados que não forams solicitar o cancelamento:
            }
            catch (Exception ex)
            {
                // The exception is returned as a failed response instead of thrown, and changes
                // already saved stay.
                Logger?.WriteException(ex);
                return new ExecutionResponse(ex);
            }
            return new ExecutionResponse();
        }
        #endregion LimparFila

        #endregion Métodos
    }
}
