// Stand-in for the desktop POS and its agent (ConsumerAgent), Windows host programs that aren't here. It opens the
// database of the web app through the same connection file (FbConfigMobile.Path, appSetting FbConfigMobilePath),
// creates ServiceFactory and joins the online orders (ServiceProxyInicializador) as the web app does, writes to the
// desktop's LiteDB log and, one command a run (the first argument), makes the calls the desktop makes into the
// services, printing what they return. No logic of its own.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Reflection;
using CALVONO.Common;
using CALVONO.Common.Fiscal;
using CALVONO.Common.Services.Cupons;
using CALVONO.Consumer.Data.Context;
using Consumer.Common;
using Consumer.Common.Logs;
using Consumer.Common.Mobile;
using Consumer.CommonObjects.Logging;
using Consumer.Db.Firebird.FireBirdv2;
using Consumer.Db.Firebird.Scripts;
using Consumer.Impressao;
using Consumer.Impressao.Services;
using Consumer.ImpressaoConteudo.Textos;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Auth.AuthModels;
using Consumer.ServiceAbstractions.Services.Crm.Campanhas;
using Consumer.ServiceAbstractions.Services.Financas.CupomModels;
using Consumer.ServiceAbstractions.Services.Geral.FilaMensagemModels;
using Consumer.ServiceAbstractions.Services.Geral.ManutencaoBDModels;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Pedidos.DeliveryModels;
using Consumer.ServiceAbstractions.Services.Pedidos.ItemPedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.PedidoModels;
using Consumer.ServiceAbstractions.Services.Pedidos.VendaModels;
using Consumer.Services;
using Consumer.Services.Fiscal;
using Consumer.Services.Fiscal.Info;
using Consumer.Services.Fiscal.NFCe;
using Consumer.Services.Fiscal.NFe;
using Consumer.Services.PedidoOnline;
using Consumer.Services.PedidoOnline.Extensions;
using Consumer.Services.PedidoOnline.Modelos;
using Consumer.Services.V20;
using Consumer.TefAbstractions;
using Consumer.Utils.WindowsDesktop;
using Consumer.Utils.WindowsDesktop.Extensions;
using Consumer.Utils.WindowsDesktop.Licences;
using DeliveryIntegration.Domain.Enumerators;
using DeliveryIntegration.Domain.Models;
using MelvoLix;
using MelvoLix.Commom;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ConsumerDesktop
{
    public static class Programa
    {
        private static TextWriter saida;
        private static ILogger logger;
        private static ServiceFactory fabrica;
        private static PedidoOnlineService online;
        private static string maquina;

        /// <summary>Os comandos: nome, argumentos e o que cada um chama.</summary>
        private static readonly Dictionary<string, (string uso, Func<string[], bool> executar)> Comandos = new Dictionary<string, (string, Func<string[], bool>)>
        {
            ["agente"] = ("", a => PassarAgente()),
            ["nfce-emitir"] = ("<pedido>", a => EmitirNFCe(int.Parse(a[0]))),
            ["nfce-consultar"] = ("<codigo NFCE>", a => Mostrar("NFCeService.AtualizarSituacaoNotaAsync", new NFCeService(logger, Conexao).AtualizarSituacaoNotaAsync(null, ParametroTecnoSpeed(false), long.Parse(a[0])).Result)),
            ["nfce-cancelar"] = ("<codigo NFCE> <justificativa>", a => Mostrar("NFCeService.CancelarAsync", new NFCeService(logger, Conexao).CancelarAsync(null, ParametroTecnoSpeed(false), long.Parse(a[0]), a[1]).Result)),
            ["nfe-emitir"] = ("<pedido> <código IBGE do município do destinatário>", a => EmitirNFe(int.Parse(a[0]), int.Parse(a[1]))),
            ["nfe-consultar"] = ("<codigo NFE>", a => ConsultarNFe(long.Parse(a[0]))),
            ["nfe-cancelar"] = ("<codigo NFE> <justificativa>", a => Mostrar("NFeService.CancelarAsync", new NFeService(logger, Conexao).CancelarAsync(null, ParametroTecnoSpeed(true), new CancelamentoParametroNFe { CodigoNFe = long.Parse(a[0]), Justificativa = a[1] }).Result)),
            ["tef"] = ("[sem-confirmar] Campo=valor ... (TefTransacao: a resposta do terminal; TefDefinicoesPagamento: CodigoPedido, CodigoCaixa, CodigoFormaPagamento, Valor, NumeroParcelas)", a => RegistrarTef(Campos(a.Where(c => c != "sem-confirmar").ToArray()), !a.Contains("sem-confirmar"))),
            ["tef-pendentes"] = ("<ponto de captura>", a => Mostrar("TefTransacaoService.ListarPendentes", new ServiceCreator(logger, fabrica.DbSettings).CriarTefTransacaoService().ListarPendentes(a[0]))),
            ["backup"] = ("<arquivo> [pasta dos utilitários do Firebird]", a => Backup(a[0], a.ElementAtOrDefault(1))),
            ["restaurar"] = ("<arquivo> <banco> <substituir: sim|nao> [pasta dos utilitários do Firebird]", a => Mostrar("FbManagementService.ExecuteRestore", Firebird(a.ElementAtOrDefault(3)).ExecuteRestore(a[0], a[1], a[2] == "sim" || (a[2] == "nao" ? false : throw new FormatException())))),
            ["validar"] = ("[pasta dos utilitários do Firebird]", a => Mostrar("FbManagementService.ValidateDatabase", Firebird(a.ElementAtOrDefault(0)).ValidateDatabase())),
            ["script"] = ("<arquivo .sql (comandos separados por /*new*/)>", a => Mostrar("FbScriptManager.ExecuteUpdateScriptFileContent", new FbScriptManager(logger, Conexao).ExecuteUpdateScriptFileContent(File.ReadAllText(a[0]), Path.GetFileName(a[0]), false, saida.WriteLine))),
            ["cupom-salvar"] = ("Campo=valor ... (CupomModel)", a => Mostrar("CupomService.Salvar", fabrica.CriarCupomService(null).Salvar(Campos(a).ToObject<CupomModel>()))),
            ["cupom-validar"] = ("Campo=valor ... (ValidacaoParam: NomeCupom, OrigemPedido, CodigoCliente, ValorPedido)", a => Mostrar("ValidadorCupomService.Validar", new ValidadorCupomService(new Consumer.Services.Cupons.CupomService(logger, Conexao)).Validar(Campos(a).ToObject<ValidacaoParam>(), null))),
            ["crm-campanha-salvar"] = ("Campo=valor ... (CampanhaDto)", a => Mostrar("CrmCampanhaService.Salvar", fabrica.CriarCrmCampanhaService(null).Salvar(Campos(a).ToObject<CampanhaDto>()))),
            ["crm-campanhas"] = ("", a => Mostrar("CrmCampanhaService.Listar", fabrica.CriarCrmCampanhaService(null).Listar())),
            ["fila-inserir"] = ("Campo=valor ... (NovaMensagemDto: Nome, Tag, Mensagem)", a => Mostrar("FilaMensagemService.InserirMensagem", fabrica.CriarFilaMensagemService(null).InserirMensagem(Campos(a).ToObject<NovaMensagemDto>()))),
            ["fila-listar"] = ("[tag]", a => Mostrar("FilaMensagemService.ListarFila", fabrica.CriarFilaMensagemService(null).ListarFila(new ListagemFilaParam(a.ElementAtOrDefault(0))))),
            ["chatbot-dados"] = ("<cliente>", a => Mostrar("ChatBotMessageService.RetornarDados", fabrica.CriarChatBotMessageService(null).RetornarDados(int.Parse(a[0])))),
            ["backup-situacao"] = ("", a => Mostrar("ManutencaoBDService.SelecionarUltimoHistorico", fabrica.CriarManutencaoBDService(null).SelecionarUltimoHistorico())
                & Mostrar("ManutencaoBDService.VerificarSucessoBackup", new ServiceCreator(logger, fabrica.DbSettings).CriarManutencaoBDService().VerificarSucessoBackup())),
            ["connect-inicio"] = ("", a => Mostrar("ConnectService.RegistrarInicioSincronizacao", fabrica.CriarConnectService(null).RegistrarInicioSincronizacao())),
            ["connect-termino"] = ("", a => Mostrar("ConnectService.RegistrarTerminoSincronizacao", fabrica.CriarConnectService(null).RegistrarTerminoSincronizacao())),
            ["auth-salvar"] = ("Campo=valor ... (ConsumerAuthSettings: User, Password, Code)", a => Mostrar("AuthService.SaveCredentials", new ServiceCreator(logger, fabrica.DbSettings).CriarAuthService().SaveCredentials(Campos(a).ToObject<ConsumerAuthSettings>()))),
            ["ifood-vincular"] = ("", a => Mostrar("IFoodDHIntegracaoService.SolicitarLinkIntegracao", Online.IFood.SolicitarLinkIntegracao(OrderOriginProvider.Ifood).Result)),
            ["ifood-autorizar"] = ("<código de autorização> <merchant>[,<merchant>...]", a => AutorizarIfood(a[0], a[1].Split(',').ToList())),
            ["online-fila"] = ("", a => PassarFilasPedidosOnline()),
            ["online-atender"] = ("<meldania|hub> <código do pedido MeldaNia | ID do ORDERINTEGRATION> <usuário> [caixa]", a => AtenderPedidoOnline(a[0], a[1], int.Parse(a[2]), a.Length > 3 ? int.Parse(a[3]) : (int?)null)),
            ["online-status"] = ("<pedido>", a => Mostrar("PedidoOnlineService.NotificarMudancaStatusDeliveryAsync", Online.NotificarMudancaStatusDeliveryAsync(int.Parse(a[0])).Result)),
            ["online-cancelar"] = ("<meldania|hub> <código do pedido MeldaNia | ID do ORDERINTEGRATION> <motivo> [código do motivo (hub)]", a => CancelarPedidoOnline(a[0], a[1], a[2], a.Length > 3 ? int.Parse(a[3]) : (int?)null)),
            ["delivery-criar"] = ("Campo=valor ... (NovoPedidoParam: CodigoUsuario, CodigoCliente, Origem (sem ela, Desktop), Observacao, ...; o tipo é Delivery)", a => CriarDelivery(Campos(a))),
            ["delivery-item"] = ("<pedido> Campo=valor ... (CriarEstruturaItemParam: CodigoProduto ou CodigoProdutoDetalhe, Quantidade, Origem; NovoItemParam: CodigoUsuario, CodigoColaborador, Origem)", a => AdicionarItemDelivery(int.Parse(a[0]), Campos(a.Skip(1).ToArray()))),
            ["delivery-cliente"] = ("<pedido> Campo=valor ... (VincularClienteParam: CodigoCliente, IncluirDelivery)", a => Mostrar("VendaHubService.VincularCliente", fabrica.CriarVendaHubService().VincularCliente(int.Parse(a[0]), Campos(a.Skip(1).ToArray()).ToObject<VincularClienteParam>()))),
            ["delivery-endereco"] = ("<pedido> <código do ENDERECO>", a => Mostrar("VendaHubService.VincularEnderecoDelivery", fabrica.CriarVendaHubService().VincularEnderecoDelivery(int.Parse(a[0]), int.Parse(a[1])))),
            ["delivery-tipo"] = ("<pedido> <EntregaTipos: Entregador, RetirarNoLocal, ConsumirNoLocal ou o código>", a => Mostrar("VendaHubService.AtualizarTipoEntrega", fabrica.CriarVendaHubService().AtualizarTipoEntrega(int.Parse(a[0]), (EntregaTipos)Enum.Parse(typeof(EntregaTipos), a[1])))),
            ["delivery-taxa"] = ("<pedido> [código da TAXAENTREGA (sem ele, nenhuma)]", a => Mostrar("VendaHubService.ModificarTaxaEntrega", fabrica.CriarVendaHubService().ModificarTaxaEntrega(int.Parse(a[0]), a.Length > 1 ? int.Parse(a[1]) : (int?)null))),
            ["delivery-entregador"] = ("<pedido> Campo=valor ... (AtualizacaoColaboradorParam: CodigoColaborador, CodigoUsuario, ...)", a => Mostrar("VendaHubService.VincularColaborador", fabrica.CriarVendaHubService().VincularColaborador(int.Parse(a[0]), Campos(a.Skip(1).ToArray()).ToObject<AtualizacaoColaboradorParam>()))),
            ["delivery-status"] = ("<pedido> Campo=valor ... (AtualizacaoStatusParam: Status, CodigoUsuario, Momento, ...)", a => Mostrar("VendaHubService.AtualizarStatus", fabrica.CriarVendaHubService().AtualizarStatus(int.Parse(a[0]), Campos(a.Skip(1).ToArray()).ToObject<AtualizacaoStatusParam>()))),
            ["log"] = ("[minutos]", a => Mostrar("LiteDbLogProvider.Select", LiteDbLogging.GetConsumerProvider().Select(DateTime.Now.AddMinutes(-int.Parse(a.ElementAtOrDefault(0) ?? "60")), DateTime.Now, 100, null))),
        };

        private static string Conexao => fabrica.DbSettings.ConnectionString;

        /// <summary>
        /// Os pedidos online como o desktop os usa: inicializados antes (VerificaInicializarPedidosOnline), cada integração
        /// só quando pronta (Ready), o que pede a versão e a assinatura da licença; sem elas nenhuma fica pronta e o comando
        /// para.
        /// </summary>
        private static PedidoOnlineService Online
        {
            get
            {
                if (online != null)
                    return online;
                online = new ServiceCreator(logger, fabrica.DbSettings).CriarPedidoOnlineService();
                try
                {
                    Mostrar("PedidoOnlineService.VerificaInicializarPedidosOnline", online.VerificaInicializarPedidosOnline(false).Result);
                }
                catch (AggregateException e)
                {
                    Mostrar("PedidoOnlineService.VerificaInicializarPedidosOnline", e.InnerException);
                }
                if (!(online.MeldaNia.Ready || online.IFood.Ready || online.Didi.Ready || online.ApiTerceiro.Ready))
                    throw new InvalidOperationException("Nenhuma integração de pedidos online pronta: a licença não deu a versão e a assinatura que elas pedem.");
                return online;
            }
        }

        private static Version VersaoSistema => Assembly.GetExecutingAssembly().GetName().Version;

        public static int Main(string[] args) => Executar(args, Console.Out);

        /// <summary>Um comando: 0 quando cada serviço chamado respondeu com sucesso, 1 senão, 2 para um comando desconhecido.</summary>
        public static int Executar(string[] args, TextWriter escritor)
        {
            saida = escritor;
            if (args.Length == 0 || !Comandos.TryGetValue(args[0], out var comando))
            {
                saida.WriteLine("uso: ConsumerDesktop.exe <comando> [argumentos]");
                foreach (var c in Comandos)
                    saida.WriteLine($"  {c.Key} {c.Value.uso}");
                return 2;
            }

            // O mesmo arquivo de conexão do web app (Global.asax), lido pelo mesmo código (ContextHelper).
            var caminhoConfig = ConfigurationManager.AppSettings["FbConfigMobilePath"];
            if (!string.IsNullOrEmpty(caminhoConfig))
                FbConfigMobile.Path = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, caminhoConfig));
            Helper.CaminhoConfigMobile = FbConfigMobile.Path;

            // O log do desktop (LiteDB) na pasta de logs que a instalação cria.
            Directory.CreateDirectory(PathHelper.LogFolder);
            logger = LiteDbLogging.GetConsumerProvider().Logger;
            var settings = new DbAccessSettings { ConnectionString = ContextHelper.GetConnString(), WriteLog = false };
            fabrica = new ServiceFactory(logger, settings) { OrigemOperacao = args[0] == "agente" ? OrigemOperacao.Agent : OrigemOperacao.Desktop };
            // Pedidos online e marketplaces, como no início do web app; a máquina é a da pasta de dados do desktop.
            maquina = new Global(logger, PathHelper.AppDataFolder).GetMachineInfo().CriarSerialHDeCPUeMAC();
            ServiceProxyInicializador.Inicializar(logger, settings.ConnectionString, maquina);
            ConfiguracaoFlyweight.Initialize(logger, settings);

            try
            {
                return comando.executar(args.Skip(1).ToArray()) ? 0 : 1;
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                saida.WriteLine($"uso: ConsumerDesktop.exe {args[0]} {comando.uso}");
                return 2;
            }
            catch (InvalidOperationException e)
            {
                saida.WriteLine(e.Message);
                return 1;
            }
            catch (AggregateException e)
            {
                saida.WriteLine(e.InnerException.Message);
                return 1;
            }
        }

        /// <summary>Imprime a resposta de um serviço; verdadeiro quando ela tem Success (ou não o tem).</summary>
        private static bool Mostrar(string chamada, object resposta)
        {
            saida.WriteLine(chamada + ":");
            saida.WriteLine(JsonConvert.SerializeObject(resposta, Formatting.Indented, new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                Converters = { new ExcecaoJson() }
            }));
            return (resposta?.GetType().GetProperty("Success")?.GetValue(resposta) as bool?) ?? resposta != null;
        }

        /// <summary>Campo=valor da linha de comando como um objeto JSON (convertido no modelo do serviço).</summary>
        private static JObject Campos(string[] args)
        {
            var campos = new JObject();
            foreach (var arg in args)
            {
                var i = arg.IndexOf('=');
                campos[arg.Substring(0, i)] = arg.Substring(i + 1);
            }
            return campos;
        }

        #region Agente

        /// <summary>
        /// Uma passada do agente: os pedidos abertos do mobile (tags M-NV/M-P2) processados em lote, cada um com os itens
        /// impressos na cozinha; as contas que a Comanda pediu para imprimir, impressas (aqui, em texto no console) e com o
        /// pedido de impressão removido; depois as senhas dos pedidos do cardápio digital.
        /// </summary>
        private static bool PassarAgente()
        {
            var vendaHub = fabrica.CriarVendaHubService();
            var processados = vendaHub.ProcessarPedidosMobilePorTag(new ProcessamentoMobileParam { Tags = new[] { "M-NV", "M-P2" }, OrigemOperacao = OrigemOperacao.Agent, NomeEstacao = Helper.NomeEstacao });
            var ok = Mostrar("VendaHubService.ProcessarPedidosMobilePorTag", processados);
            foreach (var pedido in processados.Model ?? Enumerable.Empty<int>())
            {
                saida.WriteLine($"Pedido {pedido}");
                // A impressão da cozinha: os itens ainda não impressos saem (aqui, em papel nenhum) e ficam marcados.
                ok &= Mostrar("VendaHubService.MarcarItensComoImpressos", vendaHub.MarcarItensComoImpressos(pedido,
                    new ItemPedidoImpressaoParam { OrigemOperacao = OrigemOperacao.Agent, NomeEstacao = Helper.NomeEstacao }));
            }
            var contas = vendaHub.ListarAguardandoImpressao();
            ok &= Mostrar("VendaHubService.ListarAguardandoImpressao", contas);
            foreach (var pedido in contas.Model ?? Enumerable.Empty<int>())
                ok &= ImprimirConta(pedido) && Mostrar("VendaHubService.RemoverImpressaoMobile", vendaHub.RemoverImpressaoMobile(pedido));
            return Mostrar("PedidoService.PrepararCardapio", fabrica.CriarPedidoService(null).PrepararCardapio()) && ok;
        }

        /// <summary>A conta do pedido como o Smart-POS do web app a monta (032 CupomContaV2, em texto), na impressão local desta máquina.</summary>
        private static bool ImprimirConta(int pedido)
        {
            try
            {
                var parametro = ImpressaoServiceFactory.CriarContaParam();
                parametro.VersaoSistema = VersaoSistema;
                var cupom = new CupomContaV2(fabrica, ImpressaoServiceFactory.CriarCupomSettings(fabrica, maquina));
                cupom.Iniciar();
                cupom.MontarCupom(pedido, parametro);
                var conteudo = new GerenciadorConteudo(cupom) { ConteudoTexto = new ConteudoImpressaoTexto { QuebrarLinha = true } };
                conteudo.Executar();
                saida.WriteLine($"CupomContaV2 (pedido {pedido}):");
                saida.WriteLine(conteudo.ConteudoTexto);
                return true;
            }
            catch (Exception e)
            {
                Mostrar($"CupomContaV2 (pedido {pedido})", e);
                return false;
            }
        }

        #endregion

        #region Fiscal

        /// <summary>
        /// As credenciais fiscais vêm da licença (produto App Fiscal); sem licença, nenhuma (null), e o serviço fiscal
        /// recusa. O ambiente é o da NF-e ou o da NFC-e.
        /// </summary>
        private static ParametroServicoTecnoSpeed ParametroTecnoSpeed(bool nfe)
        {
            var assinatura = LicenceService.ObterAssinatura(fabrica);
            var fiscal = assinatura.Model?.AppFiscal;
            if (fiscal == null)
            {
                Mostrar("LicenceService.ObterAssinatura", assinatura);
                return null;
            }
            var config = new ServiceCreator(logger, fabrica.DbSettings).CriarConfigNFCeService().ObterConfigNF();
            return new ParametroServicoTecnoSpeed
            {
                TipoAmbiente = nfe ? config.AmbienteNFe : config.Ambiente,
                Cnpj = ConfiguracaoFlyweight.GetEstabelecimentoConfig().Cnpj?.SelecionarDigitosNumericos(),
                Grupo = fiscal.TecnoSpeedGrupo,
                Usuario = fiscal.TecnoSpeedUsuario,
                Senha = fiscal.TecnoSpeedSenha
            };
        }

        /// <summary>Pré-envio da venda: valida o pedido, calcula os impostos e grava a NFINFO a emitir (a NF-e, com o município IBGE do destinatário).</summary>
        private static long? PreEnviar(int pedido, ModelosDocumentoFiscal modelo, int? municipioDestinatario = null)
        {
            var criador = new ServiceCreator(logger, fabrica.DbSettings);
            var estacao = criador.CriarEstacaoService().SelecionarOuCadastrar(Helper.NomeEstacao);
            if (!Mostrar("EstacaoService.SelecionarOuCadastrar", estacao))
                return null;
            var info = criador.CriarVendaService().ExecutarPreEnvioVenda(
                new DadosNotaVendaParam { CodigoPedido = pedido, CodigoEstacao = estacao.Model.CODIGO, NomeEstacao = Helper.NomeEstacao, VersaoSistema = VersaoSistema, CodigoIbgeMunicipioDestinatario = municipioDestinatario }, modelo);
            return Mostrar("VendaService.ExecutarPreEnvioVenda", info) ? info.Model : (long?)null;
        }

        /// <summary>A NFC-e vai ao servidor fiscal local (NeverStop) do CONFIGNFCE: ENDERECOSERVIDOR e PORTASERVIDOR.</summary>
        private static bool EmitirNFCe(int pedido)
        {
            var fiscal = ConfiguracaoFlyweight.GetFiscalConfig();
            var info = PreEnviar(pedido, fiscal.ModeloDocumentoFiscal);
            if (info == null)
                return false;
            CALVONO.Consumer.Data.Entities.CONFIGNFCE config;
            using (var db = new ConsumerContext(Conexao))
                config = db.CONFIGNFCE.AsNoTracking().First();
            var servidor = new ParametroServicoNeverStop { TipoAmbiente = fiscal.Ambiente, Endereco = config.ENDERECOSERVIDOR, Porta = config.PORTASERVIDOR };
            return Mostrar("NFCeService.EmitirAsync", new NFCeService(logger, Conexao).EmitirAsync(null, servidor, new EnvioParametroNFCe { ModeloFiscal = fiscal.ModeloDocumentoFiscal }, info.Value).Result);
        }

        private static bool EmitirNFe(int pedido, int municipioDestinatario)
        {
            var info = PreEnviar(pedido, ModelosDocumentoFiscal.NFe, municipioDestinatario);
            return info != null
                && Mostrar("NFeService.EmitirAsync", new NFeService(logger, Conexao).EmitirAsync(null, ParametroTecnoSpeed(true), new EnvioParametroNFe(), info.Value).Result);
        }

        /// <summary>Consulta no serviço fiscal a NF-e pela chave de acesso, com os campos que a resolução da NF-e pede.</summary>
        private static bool ConsultarNFe(long codigo)
        {
            var servico = new NFeService(logger, Conexao);
            var nota = servico.SelecionarNotaAsync(codigo).Result;
            if (!Mostrar("NFeService.SelecionarNotaAsync", nota))
                return false;
            var consulta = new ConsultaParametroNFe { Campos = CamposNF.CamposConsultaNFe.Split(',').ToList() };
            consulta.Filtros.Add(new KeyValuePair<string, string>("chave", nota.Model.CHAVEACESSO));
            return Mostrar("NFeService.ConsultarAsync", servico.ConsultarAsync(ParametroTecnoSpeed(true), consulta).Result);
        }

        #endregion

        #region TEF

        /// <summary>
        /// A resposta do terminal (TefTransacao) é gravada, confirmada e lançada como pagamento do pedido
        /// (TefDefinicoesPagamento); sem confirmar, o PDV para depois de gravá-la (a transação fica pendente).
        /// O terminal em si (ITefOperacao) não é chamado.
        /// </summary>
        private static bool RegistrarTef(JObject campos, bool confirmar)
        {
            var servico = new ServiceCreator(logger, fabrica.DbSettings).CriarTefTransacaoService();
            var transacao = campos.ToObject<TefTransacao>();
            var gravada = servico.Inserir(transacao);
            if (!Mostrar("TefTransacaoService.Inserir", gravada) || !confirmar)
                return gravada.Success;
            var confirmacao = new TefAtualizacaoTransacao();
            confirmacao.TranAtual.Status = StatusTransacao.Confirmada;
            confirmacao.TranAtual.ReferenciaTransacaoLocal = transacao.RefTransacaoLocal;
            confirmacao.TranAtual.TipoConfirmacao = transacao.TipoConfirmacao;
            return Mostrar("TefTransacaoService.Atualizar", servico.Atualizar(transacao.PontoCaptura, confirmacao))
                && Mostrar("TefTransacaoService.RegistrarPagamento", servico.RegistrarPagamento(gravada.Model, campos.ToObject<TefDefinicoesPagamento>()));
        }

        #endregion

        #region Banco de dados

        /// <summary>gbak/gfix da pasta dada (sem ela, a do Firebird no PATH: /usr/bin), pelo executor de comandos do desktop.</summary>
        private static FbManagementService Firebird(string pastaUtilitarios)
        {
            var servico = new FbManagementService(Conexao, pastaUtilitarios ?? "/usr/bin") { CommandExecutor = new CommandHelper(logger), Logger = logger };
            servico.Inicializar();
            return servico;
        }

        /// <summary>O backup e, como o desktop faz, a situação do backup e o histórico.</summary>
        private static bool Backup(string arquivo, string pastaUtilitarios)
        {
            var resultado = Firebird(pastaUtilitarios).ExecuteBackup(arquivo);
            var ok = Mostrar("FbManagementService.ExecuteBackup", resultado);
            var manutencao = fabrica.CriarManutencaoBDService(null);
            ok &= Mostrar("ManutencaoBDService.ReportarExecucaoBackup", manutencao.ReportarExecucaoBackup(new ExecucaoBackupParam
            {
                Momento = DateTime.Now,
                Sucesso = resultado.Success,
                Mensagem = resultado.Message,
                BackupStatus = resultado.Success ? BackupStatusOptions.BackupCompleted : BackupStatusOptions.BackupError,
                CaminhoBackup = arquivo
            }));
            if (!resultado.Success)
                return false;
            var versaoBanco = fabrica.CriarDbService(null).ObterVersaoServidor();
            return Mostrar("ManutencaoBDService.InserirHistorico", manutencao.InserirHistorico(new NovoHistoricoBackupDto
            {
                DataHora = DateTime.Now,
                Arquivo = Path.GetFileName(arquivo),
                Pasta = Path.GetDirectoryName(Path.GetFullPath(arquivo)),
                VersaoBanco = versaoBanco.Model,
                VersaoSistema = VersaoSistema,
                Status = "ok"
            })) && ok;
        }

        #endregion

        #region Pedidos online

        /// <summary>O vínculo da loja com o iFood: o código que a página de vínculo deu e as lojas (merchants) a integrar.</summary>
        private static bool AutorizarIfood(string codigo, List<string> lojas)
        {
            return Mostrar("IFoodDHIntegracaoService.AutorizarTokenAcesso", Online.IFood.AutorizarTokenAcesso((short)OrderOriginProvider.Ifood, codigo).Result)
                && Mostrar("IFoodDHIntegracaoService.SalvarMerchants", Online.IFood.SalvarMerchants(lojas));
        }

        /// <summary>
        /// Uma passada das filas: os eventos do iFood e da 99Food (os pedidos ficam no ORDERINTEGRATION) e os pedidos do
        /// MeldaNia, pelo polling da API atual quando é a versão configurada, senão os que aguardam aceite.
        /// </summary>
        private static bool PassarFilasPedidosOnline()
        {
            var ok = !Online.IFood.Ready || Mostrar("IFoodDHIntegracaoService.ChecarEProcessarFilaPedidosAsync", Online.IFood.ChecarEProcessarFilaPedidosAsync().Result);
            ok &= !Online.Didi.Ready || Mostrar("DidiDHIntegracaoService.ChecarEProcessarFilaPedidosAsync", Online.Didi.ChecarEProcessarFilaPedidosAsync().Result);
            return (!Online.MeldaNia.Ready || (ConfiguracaoFlyweight.GetMeldaNiaConfig().UseNewApiCurrent
                ? Mostrar("MeldaNiaIntegracaoService.MeldaNiaPollingAsync", Online.MeldaNia.MeldaNiaPollingAsync().Result)
                : Mostrar("MeldaNiaIntegracaoService.ChecarEProcessarFilaPedidosAsync", Online.MeldaNia.ChecarEProcessarFilaPedidosAsync().Result))) && ok;
        }

        /// <summary>Um pedido da fila como a tela de pedidos online o seleciona: o do MeldaNia pelo seu código, o do DeliveryHub pelo ORDERINTEGRATION.</summary>
        private static PedidoOnlineViewModel SelecionarPedidoOnline(string origem, string codigo)
        {
            var dados = Online.SrvCreator.CriarPedidoOnlineDataService();
            var pedido = origem == "meldania" ? dados.SelecionarPedidoMeldaNia(long.Parse(codigo))
                : origem == "hub" ? dados.SelecionarPedidoDeliveryHub(int.Parse(codigo)) : throw new FormatException();
            return Mostrar("PedidoOnlineDataService.SelecionarPedido", pedido) ? pedido.Model : null;
        }

        /// <summary>Atender: o pedido local nasce do pedido online e a plataforma recebe a confirmação (o aceite, no MeldaNia).</summary>
        private static bool AtenderPedidoOnline(string origem, string codigo, int usuario, int? caixa)
        {
            var pedido = SelecionarPedidoOnline(origem, codigo);
            return pedido != null && Mostrar("PedidoOnlineService.AtenderPedido", Online.AtenderPedido(pedido, caixa, usuario, false).Result);
        }

        /// <summary>O MeldaNia recusa o pedido ainda não atendido; o DeliveryHub pede o cancelamento à plataforma, com o código do motivo.</summary>
        private static bool CancelarPedidoOnline(string origem, string codigo, string motivo, int? codigoMotivo)
        {
            if (origem == "hub")
                return Mostrar("PedidoOnlineService.CancelarEntregaDeliveryHub", Online.CancelarEntregaDeliveryHub(int.Parse(codigo), true,
                    new CancelamentoPedidoParam(codigoMotivo == null ? null : new CancellationType { Codigo = codigoMotivo.Value }, motivo)).Result);
            var pedido = SelecionarPedidoOnline(origem, codigo);
            return pedido != null && Mostrar("MeldaNiaIntegracaoService.RecusarPedidoMeldaNia", Online.MeldaNia.RecusarPedidoMeldaNia(pedido, motivo).Result);
        }

        #endregion

        #region Delivery

        /// <summary>O pedido de entrega (telefone) do desktop, com a origem do desktop quando a linha de comando não dá outra: Criar com o tipo Delivery cria também o DELIVERY e a sua taxa.</summary>
        private static bool CriarDelivery(JObject campos)
        {
            if (campos["Origem"] == null)
                campos["Origem"] = nameof(PedidoOrigens.Desktop);
            var param = campos.ToObject<NovoPedidoParam>();
            param.Tipo = PedidosTipo.Delivery;
            return Mostrar("VendaHubService.Criar", fabrica.CriarVendaHubService().Criar(param));
        }

        /// <summary>
        /// Um produto no pedido, como a Comanda o monta (PedidoBridge): a estrutura nova do produto com os totais
        /// calculados, adicionada ao pedido com o preço do tamanho.
        /// </summary>
        private static bool AdicionarItemDelivery(int pedido, JObject campos)
        {
            var vendaHub = fabrica.CriarVendaHubService();
            var paramEstrutura = campos.ToObject<CriarEstruturaItemParam>();
            paramEstrutura.CalcularTotais = true;
            var estrutura = vendaHub.CriarNovaEstrutura(paramEstrutura);
            if (!Mostrar("VendaHubService.CriarNovaEstrutura", estrutura))
                return false;
            var paramItem = campos.ToObject<NovoItemParam>();
            paramItem.AtribuiPrecoTamanho = true;
            return Mostrar("VendaHubService.AdicionarItem", vendaHub.AdicionarItem(pedido, paramItem, estrutura.Model));
        }

        #endregion

        /// <summary>Uma exceção na resposta: o tipo e a mensagem.</summary>
        private class ExcecaoJson : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Exception).IsAssignableFrom(objectType);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteValue(value.GetType().Name + ": " + ((Exception)value).Message);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) => throw new NotSupportedException();
        }
    }
}
