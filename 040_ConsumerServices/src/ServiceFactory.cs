/*
 * Creates the program's service objects and wires each one to this factory's logger and to unit
 * options derived once from the database settings. A constructor fixes the logger and
 * DbAccessSettings and builds the default options. Every Criar method except the first three hub
 * creators passes its concrete type to CriarUnitService, which instantiates it, injects the
 * logger, the options and the factory itself, and calls Inicializar before returning it under its
 * interface. A null options argument, whether passed or defaulted, falls back to the factory's own
 * options.
 */
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.ServiceAbstractions.Services.Crm;
using Consumer.ServiceAbstractions.Services.Fiscal;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Resumos;
using Consumer.ServiceAbstractions.Services.All;

namespace Consumer.Services
{
    using Consumer.Services.V20.Geral;
    using Consumer.ServiceAbstractions.Services;
    using Consumer.Services.V20.Pedidos;
    using Consumer.Services.V20.Promocoes;
    using Consumer.Services.V20.Financas;
    using Consumer.Services.Tef;
    using Consumer.Services.V20.Produtos;
    using Consumer.Services.V20.Regras;
    using Consumer.Services.V20.ChatBots;
    using Consumer.Services.V20.Configuracoes;
    using Consumer.Services.V20.Credenciais;
    using Consumer.Services.V20.Fiscal;
    using Consumer.Services.V20.Connect;
    using Consumer.Services.V20.Licenca;
    using Consumer.Services.V20.Resumos;
    using Consumer.Services.V20.Crm;
    using ServiceAbstractions.Services.Pedidos;
    using ServiceAbstractions.Services.Produtos;
    using ServiceAbstractions.Services.Promocoes;
    using ServiceAbstractions.Services.Financas;
    using ServiceAbstractions.Services.Regras;
    using ServiceAbstractions.Services.ChatBots;
    using ServiceAbstractions.Services.Credenciais;
    using ServiceAbstractions.Services.Cupons;
    using ServiceAbstractions.Services.Connect;
    using ServiceAbstractions.Services.Licenca;




    public partial class ServiceFactory : IServiceFactory
    {
        #region [ Atributos ]

        /// <summary>
        /// Readonly and built in the constructor by UnitUtils.Create, this is the fallback whenever
        /// a creator receives null, so all services made without options share it.
        /// </summary>
        private readonly IUnitOptions options;

        #endregion

        #region [ Propriedades ]

        /// <summary>
        /// Set once at construction, then handed to every service that CriarUnitService creates.
        /// </summary>
        public ILogger Logger { get; private set; }

        /// <summary>
        /// The private setter keeps outside code from swapping the settings; the default options
        /// were already derived from them in the constructor.
        /// </summary>
        public DbAccessSettings DbSettings { get; private set; }

        /// <summary>
        /// Public and settable, it starts at MPOSACS for any caller that does not assign another
        /// value.
        /// </summary>
        public OrigemOperacao OrigemOperacao { get; set; } = OrigemOperacao.MPOSACS;

        #endregion

        #region [ Construtores ]

        /// <summary>
        /// Wraps a bare connection string in new settings with WriteLog off, then derives the
        /// default options from them.
        /// </summary>
        public ServiceFactory(ILogger logger, string connectionString)
        {
            this.Logger = logger;
            this.DbSettings = new DbAccessSettings { ConnectionString = connectionString, WriteLog = false };
            this.options = UnitUtils.Create(logger, this.DbSettings);
        }

        /// <summary>
        /// Uses the caller's settings as given, including their WriteLog value, both for DbSettings
        /// and for deriving the default options.
        /// </summary>
        public ServiceFactory(ILogger logger, DbAccessSettings dbSettings)
        {
            this.Logger = logger;
            this.DbSettings = dbSettings;
            this.options = UnitUtils.Create(logger, this.DbSettings);
        }

        #endregion

        #region [ Métodos ]

        /// <summary>
        /// Generic creator behind most Criar methods. The new() constraint demands a public
        /// parameterless constructor, so all configuration is pushed in through properties after
        /// construction.
        /// </summary>
        private T CriarUnitService<T>(IUnitOptions options) where T : ServiceUnit, new()
        {
            // Null-coalescing fallback: for example, CriarCaixaService() leaves options null, so
            // op becomes the factory's own options.
            var op = options ?? this.options;
            // Neither new T() nor Inicializar is wrapped in a try/catch, so a failure in either
            // reaches the Criar caller and no half-built service is returned.
            var srv = new T();
            srv.Logger = this.Logger;
            srv.Options = op;
            // The service receives this factory, the same object that created it and that holds
            // the default options.
            srv.SrvFactory = this;
            // Inicializar runs last, after Logger, Options and SrvFactory are assigned; moved
            // earlier, it would run before this method has set them.
            srv.Inicializar();
            return srv;
        }

        /// <summary>
        /// The three hub creators take no options and use CreateHubServiceInternal rather than
        /// CriarUnitService, so the options fallback above plays no part in them here.
        /// </summary>
        public IVendaHubService CriarVendaHubService()
        {
            return this.CreateHubServiceInternal<VendaHubService>();
        }

        public IFinanceiroHubService CriarFinanceiroHubService()
        {
            return this.CreateHubServiceInternal<FinanceiroHubService>();
        }

        /// <summary>
        /// ConfiguracaoService goes through the hub helper, although its name matches the pattern
        /// of the unit creators below.
        /// </summary>
        public IConfiguracaoService CriarConfiguracaoService()
        {
            return this.CreateHubServiceInternal<ConfiguracaoService>();
        }

        /// <summary>
        /// Options default to null here, so callers may omit them, and the service then runs on the
        /// factory's options.
        /// </summary>
        public IAcessoService CriarAcessoService(IUnitOptions options = null)
        {
            // Every call constructs a fresh instance and nothing is cached in the factory, so two
            // calls return two independent services.
            return this.CriarUnitService<AcessoService>(options);
        }

        /// <summary>
        /// Unlike CriarAcessoService, options has no default value, yet passing null is still
        /// accepted and falls back the same way in CriarUnitService.
        /// </summary>
        public IAppService CriarAppService(IUnitOptions options)
        {
            return this.CriarUnitService<AppService>(options);
        }

        public IAgendaService CriarAgendaService(IUnitOptions options)
        {
            return this.CriarUnitService<AgendaService>(options);
        }

        public ICaixaService CriarCaixaService(IUnitOptions options = null)
        {
            return this.CriarUnitService<CaixaService>(options);
        }

        /// <summary>
        /// A caller holding its own IUnitOptions, for example one made by UnitUtils.Create from
        /// other settings, gets a service bound to those options instead of the factory defaults.
        /// </summary>
        public ICalculoPrecoService CriarCalculoPrecoService(IUnitOptions options)
        {
            return this.CriarUnitService<CalculoPrecoService>(options);
        }

        public ICampanhaService CriarCampanhaService(IUnitOptions options = null)
        {
            return this.CriarUnitService<CampanhaService>(options);
        }

        public ICanalEnvioService CriarCanalEnvioService(IUnitOptions options)
        {
            return this.CriarUnitService<CanalEnvioService>(options);
        }

        public IChatBotMessageService CriarChatBotMessageService(IUnitOptions options)
        {
            return this.CriarUnitService<ChatBotMessageService>(options);
        }

        public ICategoriaService CriarCategoriaService(IUnitOptions options)
        {
            return this.CriarUnitService<CategoriaService>(options);
        }

        public ICategoriaContaService CriarCategoriaContaService(IUnitOptions options)
        {
            return this.CriarUnitService<CategoriaContaService>(options);
        }

        /// <summary>
        /// Options are required again: CriarClearService(null) compiles and yields a service on the
        /// default options, whereas leaving the argument out does not compile.
        /// </summary>
        public IClearService CriarClearService(IUnitOptions options)
        {
            return this.CriarUnitService<ClearService>(options);
        }

        public IClienteService CriarClienteService(IUnitOptions options = null)
        {
            return this.CriarUnitService<ClienteService>(options);
        }

        public IComumPedidoService CriarComumPedidoService(IUnitOptions options)
        {
            return this.CriarUnitService<ComumPedidoService>(options);
        }

        public IConfigEstacaoService CriarConfigEstacaoService(IUnitOptions options = null)
        {
            return this.CriarUnitService<ConfigEstacaoService>(options);
        }

        public IConfiguracaoTextoService CriarConfiguracaoTextoService(IUnitOptions options = null)
        {
            return this.CriarUnitService<ConfiguracaoTextoService>(options);
        }

        /// <summary>
        /// ConfigService needs an explicit argument, while the neighbouring ConfigEstacaoService
        /// and ConfiguracaoTextoService do not; both kinds end in the same fallback.
        /// </summary>
        public IConfigService CriarConfigService(IUnitOptions options)
        {
            return this.CriarUnitService<ConfigService>(options);
        }


        public IConfigIcmsService CriarConfigIcmsService(IUnitOptions options)
        {
            return this.CriarUnitService<ConfigIcmsService>(options);
        }

        public IConfigIntegracaoDeliveryacaoService CriarConfigIntegracaoDeliveryacaoService(IUnitOptions options)
        {
            return this.CriarUnitService<ConfigIntegracaoDeliveryacaoService>(options);
        }

        public IConnectService CriarConnectService(IUnitOptions options)
        {
            return this.CriarUnitService<ConnectService>(options);
        }

        public IConsolidadoService CriarConsolidadoService(IUnitOptions options)
        {
            return this.CriarUnitService<ConsolidadoService>(options);
        }

        public IContaCorrenteService CriarContaCorrenteService(IUnitOptions options = null)
        {
            return this.CriarUnitService<ContaCorrenteService>(options);
        }

        public IContatoService CriarContatoService(IUnitOptions options = null)
        {
            return this.CriarUnitService<ContatoService>(options);
        }

        public ICrmCampanhaService CriarCrmCampanhaService(IUnitOptions options)
        {
            return this.CriarUnitService<CrmCampanhaService>(options);
        }

        public ICrmClienteService CriarCrmClienteService(IUnitOptions options)
        {
            return this.CriarUnitService<CrmClienteService>(options);
        }

        public ICrmDashboardService CriarCrmDashboardService(IUnitOptions options)
        {
            return this.CriarUnitService<CrmDashboardService>(options);
        }

        public ICrmSegmentoService CriarCrmSegmentoService(IUnitOptions options)
        {
            return this.CriarUnitService<CrmSegmentoService>(options);
        }

        public ICrmTipoCampanhaService CriarCrmTipoCampanhaService(IUnitOptions options)
        {
            return this.CriarUnitService<CrmTipoCampanhaService>(options);
        }

        /// <summary>
        /// Cupom and ResumoCupom are separate services, and only CriarResumoCupomService lets the
        /// options argument be omitted.
        /// </summary>
        public ICupomService CriarCupomService(IUnitOptions options)
        {
            return this.CriarUnitService<CupomService>(options);
        }

        public IDbService CriarDbService(IUnitOptions options)
        {
            // Without the qualifier, the name would resolve to Consumer.Services.DbService in this
            // namespace, a ServiceContext that has only parameterized constructors and so cannot
            // meet the new() constraint.
            return this.CriarUnitService<V20.Geral.DbService>(options);
        }

        public IDeliveryService CriarDeliveryService(IUnitOptions options)
        {
            return this.CriarUnitService<DeliveryService>(options);
        }

        public IEnderecoService CriarEnderecoService(IUnitOptions options)
        {
            return this.CriarUnitService<EnderecoService>(options);
        }

        public IEstacaoService CriarEstacaoService(IUnitOptions options)
        {
            return this.CriarUnitService<EstacaoService>(options);
        }

        public IEstoqueService CriarEstoqueService(IUnitOptions options)
        {
            return this.CriarUnitService<EstoqueService>(options);
        }

        public IFormaPagamentoService CriarFormaPagamentoService(IUnitOptions options = null)
        {
            return this.CriarUnitService<FormaPagamentoService>(options);
        }

        public IFidelidadeService CriarFidelidadeService(IUnitOptions options = null)
        {
            return this.CriarUnitService<FidelidadeService>(options);
        }

        public IFilaMensagemService CriarFilaMensagemService(IUnitOptions options = null)
        {
            return this.CriarUnitService<FilaMensagemService>(options);
        }

        public IIFoodService CriarIFoodService(IUnitOptions options)
        {
            return this.CriarUnitService<IFoodService>(options);
        }

        public IImpressaoService CriarImpressaoService(IUnitOptions options)
        {
            return this.CriarUnitService<ImpressaoService>(options);
        }

        /// <summary>
        /// The parameter is called settings here but plays the same role as options in the other
        /// creators.
        /// </summary>
        public IIntegracaoConfigService CriarIntegracaoConfigService(IUnitOptions settings)
        {
            return this.CriarUnitService<IntegracaoConfigService>(settings);
        }

        public IIntegracaoPedidoService CriarIntegracaoPedidoService(IUnitOptions options)
        {
            return this.CriarUnitService<IntegracaoPedidoService>(options);
        }

        public IItemPedidoService CriarItemPedidoService(IUnitOptions options = null)
        {
            return this.CriarUnitService<ItemPedidoService>(options);
        }

        public ILicencaService CriarLicencaService(IUnitOptions options)
        {
            return this.CriarUnitService<LicencaService>(options);
        }

        /// <summary>
        /// LogService and LogGeralService are distinct types, and only the LogGeralService creator
        /// lets options be omitted.
        /// </summary>
        public ILogService CriarLogService(IUnitOptions options)
        {
            return this.CriarUnitService<LogService>(options);
        }

        public ILogGeralService CriarLogGeralService(IUnitOptions options = null)
        {
            return this.CriarUnitService<LogGeralService>(options);
        }

        public IManutencaoBDService CriarManutencaoBDService(IUnitOptions options)
        {
            return this.CriarUnitService<ManutencaoBDService>(options);
        }

        public IMensagemService CriarMensagemService(IUnitOptions options)
        {
            return this.CriarUnitService<MensagemService>(options);
        }

        public IMeldaNiaService CriarMeldaNiaService(IUnitOptions options)
        {
            return this.CriarUnitService<MeldaNiaService>(options);
        }

        /// <summary>
        /// MeldaNiaGuidService is a type of its own, returned through IMeldaNiaGuidService, and is
        /// not MeldaNiaService under another setting.
        /// </summary>
        public IMeldaNiaGuidService CriarMeldaNiaGuidService(IUnitOptions options)
        {
            return this.CriarUnitService<MeldaNiaGuidService>(options);
        }

        public IMonitorPreparoService CriarMonitorPreparoService(IUnitOptions options)
        {
            return this.CriarUnitService<MonitorPreparoService>(options);
        }

        public INFComumService CriarNFComumService(IUnitOptions options)
        {
            return this.CriarUnitService<NFComumService>(options);
        }

        public INFConfigService CriarNFConfigService(IUnitOptions options = null)
        {
            return this.CriarUnitService<NFConfigService>(options);
        }

        /// <summary>
        /// The NFCe and NFe creators build different classes behind different interfaces, and both
        /// require an options argument.
        /// </summary>
        public INFCeService CriarNFCeService(IUnitOptions options)
        {
            return this.CriarUnitService<NFCeService>(options);
        }

        public INFeService CriarNFeService(IUnitOptions options)
        {
            return this.CriarUnitService<NFeService>(options);
        }

        public INotificacaoService CriarNotificacaoService(IUnitOptions options)
        {
            return this.CriarUnitService<NotificacaoService>(options);
        }

        public IOperadoraCartaoService CriarOperadoraCartaoService(IUnitOptions options = null)
        {
            return this.CriarUnitService<OperadoraCartaoService>(options);
        }

        /// <summary>
        /// As with CriarPixOnlineService and CriarSolicitacaoPagamentoService, the options argument
        /// may be left out.
        /// </summary>
        public IPagamentoService CriarPagamentoService(IUnitOptions options = null)
        {
            return this.CriarUnitService<PagamentoService>(options);
        }

        public IPedidoService CriarPedidoService(IUnitOptions options)
        {
            return this.CriarUnitService<PedidoService>(options);
        }

        public IPedidoImpressaoService CriarPedidoImpressaoService(IUnitOptions options)
        {
            return this.CriarUnitService<PedidoImpressaoService>(options);
        }

        /// <summary>
        /// The method name lacks the Service suffix, but it builds and returns an
        /// IPedidoOrigemService exactly like the other unit creators.
        /// </summary>
        public IPedidoOrigemService CriarPedidoOrigem(IUnitOptions options)
        {
            return this.CriarUnitService<PedidoOrigemService>(options);
        }

        public IPerguntaService CriarPerguntaService(IUnitOptions options = null)
        {
            return this.CriarUnitService<PerguntaService>(options);
        }

        public IPixOnlineService CriarPixOnlineService(IUnitOptions options = null)
        {
            return this.CriarUnitService<PixOnlineService>(options);
        }

        public IPosService CriarPosService(IUnitOptions options = null)
        {
            return this.CriarUnitService<PosService>(options);
        }

        /// <summary>
        /// All four Produto creators here default options to null, so a bare call such as
        /// CriarProdutoInfoService() is enough.
        /// </summary>
        public IProdutoService CriarProdutoService(IUnitOptions options = null)
        {
            return this.CriarUnitService<ProdutoService>(options);
        }

        /// <summary>
        /// Despite the Hub in its name, ProdutoHubService is created through CriarUnitService with
        /// optional options, unlike the three hub creators at the top.
        /// </summary>
        public IProdutoHubService CriarProdutoHubService(IUnitOptions options = null)
        {
            return this.CriarUnitService<ProdutoHubService>(options);
        }

        public IProdutoInfoService CriarProdutoInfoService(IUnitOptions options = null)
        {
            return this.CriarUnitService<ProdutoInfoService>(options);
        }

        public IProdutoPersonalizadoService CriarProdutoPersonalizadoService(IUnitOptions options = null)
        {
            return this.CriarUnitService<ProdutoPersonalizadoService>(options);
        }

        public IPromocaoService CriarPromocaoService(IUnitOptions options)
        {
            return this.CriarUnitService<PromocaoService>(options);
        }

        public IResumoCupomService CriarResumoCupomService(IUnitOptions options = null)
        {
            return this.CriarUnitService<ResumoCupomService>(options);
        }

        public ISolicitacaoPagamentoService CriarSolicitacaoPagamentoService(IUnitOptions options = null)
        {
            return this.CriarUnitService<SolicitacaoPagamentoService>(options);
        }

        public ITefAdquirenteService CriarTefAdquirenteService(IUnitOptions options)
        {
            return this.CriarUnitService<TefAdquirenteService>(options);
        }


        /// <summary>
        /// This name also lacks the Service suffix; it returns an ITipoEntregaService and requires
        /// an options argument.
        /// </summary>
        public ITipoEntregaService CriarTipoEntrega(IUnitOptions options)
        {
            return this.CriarUnitService<TipoEntregaService>(options);
        }

        public IUnidadeComercializacaoService CriarUnidadeComercializacaoService(IUnitOptions options)
        {
            return this.CriarUnitService<UnidadeComercializacaoService>(options);
        }

        public IValidacaoService CriarValidacaoService(IUnitOptions options)
        {
            return this.CriarUnitService<ValidacaoService>(options);
        }

        /// <summary>
        /// The last creator accepts omitted options, like the other optional-parameter creators.
        /// </summary>
        public IWizardService CriarWizardService(IUnitOptions options = null)
        {
            return this.CriarUnitService<WizardService>(options);
        }


        #endregion

    }
}
