using System;
using System.Text.RegularExpressions;
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Services;
using Consumer.ServiceAbstractions.Services.Auth;
using Consumer.ServiceAbstractions.Services.Fiscal;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.Utils.Extensions.Logging;
using CALVONO.Consumer.Data.Context;
using Consumer.Services.Auth;
using Consumer.Services.Config;
using Consumer.Services.Contato;
using Consumer.Services.Fidelidade;
using Consumer.Services.FilaMensagem;
using Consumer.Services.Financeiro;
using Consumer.Services.Fiscal;
using Consumer.Services.Fiscal.Info;
using Consumer.Services.Geral;
using Consumer.Services.Pedido;
using Consumer.Services.PedidoOnline;
using Consumer.Services.SmartDelivery;
using Consumer.Services.TaxaEntrega;
using Consumer.Services.Tef;
using Consumer.Services.Wizard;

namespace Consumer.Services
{
    /// <summary>
    /// Criador de serviços
    /// </summary>
    public class ServiceCreator : ILoggable
    {
        private PedidoOnlineSettings CriarOnlineSettings()
        {
            PedidoOnlineSettings settings = ServiceProxy.CriarOnlineSettingsCallback?.Invoke();
            if (settings == null) throw new CommonObjects.RuleValidationException("Configurações do pedido online não inicializadas!");
            return settings;
        }

        private DeliveryIntegration.Domain.Models.ConsumerSettingsModel CriarConsumerSettingsModelInternal(PedidoOnlineSettings settings)
        {
            var consumerSettings = new DeliveryIntegration.Domain.Models.ConsumerSettingsModel()
            {
                ClientIdIfood = CALVONO.Common.Sandbox.IsSandbox
                ? "<IFOOD_SANDBOX_CLIENT_ID>"
                : "<IFOOD_CLIENT_ID>",
                ClientIdGestor = settings.Assinatura?.Cliente?.Codigo.ToString(),
                GetAccessTokenCallback = settings.GetAccessTokenCallback,
                // Hosts of the marketplaces (local stand-ins); without the variables the code's own hosts stay.
                IfoodApiUrl = Environment.GetEnvironmentVariable("IFOOD_API_ADDRESS"),
                IfoodGatewayUrl = Environment.GetEnvironmentVariable("IFOOD_GATEWAY_ADDRESS"),
                OrderIntegrationHubUrl = Environment.GetEnvironmentVariable("ORDERINTEGRATIONHUB_ADDRESS"),
                DidiApiUrl = Environment.GetEnvironmentVariable("DIDI_API_ADDRESS"),
#if DEBUG
                ProductionEnvironment = false
#else
        ProductionEnvironment = true
#endif
            };
            return consumerSettings;
        }

        private DeliveryIntegration.Domain.Models.CustomApi.CustomApiProvider CriarApiProviderInternal()
        {
            DeliveryIntegration.Domain.Models.CustomApi.CustomApiProvider provider = null;

            var config = Consumer.Services.V20.ConfiguracaoFlyweight.GetIntegracaoConfig(false);
            if (config.DeliveryCustomAtivo)
            {
                provider = new DeliveryIntegration.Domain.Models.CustomApi.CustomApiProvider()
                {
                    Id = config.DeliveryCustomProvider.Id,
                    Name = config.DeliveryCustomProvider.Name,
                };
            }
            return provider;
        }

        /// <summary>
        /// Criar o provedor para o api custom do delivery
        /// </summary>
        /// <returns></returns>
        public DeliveryIntegration.Domain.Models.CustomApi.CustomApiProvider CriarApiProvider()
        {
            return CriarApiProviderInternal();
        }


        private DeliveryIntegration.Service.IDHServiceFactory CriarDHServiceFactory(PedidoOnlineSettings settings)
        {
            var consumerSettings = CriarConsumerSettingsModelInternal(settings);
            var customApiProvider = CriarApiProviderInternal();

            var param = new DeliveryIntegration.Domain.Models.FactoryParam()
            {
                ConsumerSettings = consumerSettings,
                CustomApi = customApiProvider,
            };

            return ServiceProxy.CriarDHServiceFactoryCallback?.Invoke(settings.Logger, settings.Conexao, param);
        }

        /// <summary>
        /// Cria o serviço de pedido online
        /// </summary>
        /// <returns></returns>
        public PedidoOnlineService CriarPedidoOnlineService()
        {
            PedidoOnlineService service = null;
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            try
            {
                var settings = CriarOnlineSettings();
                var dhfactory = CriarDHServiceFactory(settings);
                var bloco = new BlocoDH(settings.Logger, dhfactory);

                service = CriarServico<PedidoOnlineService>(false);
                service.Settings = settings;
                service.Bloco = bloco;
                service.MeldaNia = CriarMeldaNiaIntegracaoServiceInternal(settings);
                service.IFood = CriarIFoodDHIntegracaoServiceInternal(settings, bloco);
                service.ApiTerceiro = CriarApiTerceiroDHIntegracaoServiceInternal(settings, dhfactory, bloco);
                service.Didi = CriarDidiDHIntegracaoServiceInternal(settings, bloco);

                service.Inicializar();
            }
            catch (Exception ex)
            {
                this.WriteException(ex);
            }

            sw.Stop();
            var elapsed = sw.Elapsed;

            return service;
        }

        public DeliveryHubService CriarDeliveryHubService()
        {
            DeliveryHubService service = null;
            try
            {
                var settings = CriarOnlineSettings();
                var dhfactory = CriarDHServiceFactory(settings);

                service = new DeliveryHubService(settings.Logger, dhfactory);
            }
            catch (Exception ex)
            {
                this.WriteException(ex);
            }
            return service;
        }

        public DeliveryHubDataService CriarDeliveryHubDataService()
        {
            DeliveryHubDataService service = null;
            try
            {
                var settings = CriarOnlineSettings();
                var dhfactory = ServiceProxy.CriarDHDataFactoryCallback?.Invoke(settings.Logger, settings.Conexao);

                service = new DeliveryHubDataService(settings.Logger, dhfactory);
            }
            catch (Exception ex)
            {
                this.WriteException(ex);
            }
            return service;
        }

        private Consumer.Services.PedidoOnline.Integracoes.Providers.MeldaNiaIntegracaoService CriarMeldaNiaIntegracaoServiceInternal(PedidoOnlineSettings settings)
        {
            var svc = this.CriarServico<Consumer.Services.PedidoOnline.Integracoes.Providers.MeldaNiaIntegracaoService>(false);
            svc.SetPedidoOnlineSettings(settings);
            svc.Inicializar();
            return svc;
        }

        /// <summary>
        /// Cria o serviço de integração com o provedore de API do meldania
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public Consumer.Services.PedidoOnline.Integracoes.Providers.MeldaNiaIntegracaoService CriarMeldaNiaIntegracaoService(PedidoOnlineSettings settings)
        {
            return CriarMeldaNiaIntegracaoServiceInternal(settings);
        }

        /// <summary>
        /// Cria o serviço de integração com o provedor de API do meldania
        /// </summary>
        /// <returns></returns>
        public Consumer.Services.PedidoOnline.Integracoes.Providers.MeldaNiaIntegracaoService CriarMeldaNiaIntegracaoService()
        {
            var settings = CriarOnlineSettings();
            return CriarMeldaNiaIntegracaoServiceInternal(settings);
        }

        private Consumer.Services.PedidoOnline.Integracoes.Providers.IFoodDHIntegracaoService CriarIFoodDHIntegracaoServiceInternal(PedidoOnlineSettings settings, BlocoDH bloco)
        {
            var svc = this.CriarServico<Consumer.Services.PedidoOnline.Integracoes.Providers.IFoodDHIntegracaoService>(false);
            svc.Settings = settings;
            svc.BlocoDH = bloco;

            svc.Inicializar();

            return svc;
        }

        private Consumer.Services.PedidoOnline.Integracoes.Providers.DidiDHIntegracaoService CriarDidiDHIntegracaoServiceInternal(PedidoOnlineSettings settings, BlocoDH bloco)
        {
            var svc = this.CriarServico<Consumer.Services.PedidoOnline.Integracoes.Providers.DidiDHIntegracaoService>(false);
            svc.Settings = settings;
            svc.BlocoDH = bloco;

            svc.Inicializar();

            return svc;
        }

        /// <summary>
        /// Cria o serviço de integração com Ifood
        /// </summary>
        /// <returns></returns>
        public Consumer.Services.PedidoOnline.Integracoes.Providers.IFoodDHIntegracaoService CriarIFoodDHIntegracaoService()
        {
            var settings = CriarOnlineSettings();
            var dhfactory = CriarDHServiceFactory(settings);
            var bloco = new BlocoDH(settings.Logger, dhfactory);

            return CriarIFoodDHIntegracaoServiceInternal(settings, bloco);
        }

        private Consumer.Services.PedidoOnline.Integracoes.Providers.ApiTerceiroDHIntegracaoService CriarApiTerceiroDHIntegracaoServiceInternal(PedidoOnlineSettings settings, DeliveryIntegration.Service.IDHServiceFactory dhfactory, BlocoDH bloco)
        {
            var svc = this.CriarServico<Consumer.Services.PedidoOnline.Integracoes.Providers.ApiTerceiroDHIntegracaoService>(false);
            svc.Settings = settings;
            svc.BlocoDH = bloco;
            svc.CustomApiProvider = dhfactory.CustomApiProvider;

            svc.Inicializar();

            return svc;
        }

        /// <summary>
        /// Cria o serviço de integração com DiDi
        /// </summary>
        /// <returns></returns>
        public Consumer.Services.PedidoOnline.Integracoes.Providers.DidiDHIntegracaoService CriarDidiDHIntegracaoService()
        {
            var settings = CriarOnlineSettings();
            var dhfactory = CriarDHServiceFactory(settings);
            var bloco = new BlocoDH(settings.Logger, dhfactory);

            return CriarDidiDHIntegracaoServiceInternal(settings, bloco);
        }

        /// <summary>
        /// Cria o serviço de integração com o provedor de API de terceiro
        /// </summary>
        /// <returns></returns>
        public Consumer.Services.PedidoOnline.Integracoes.Providers.ApiTerceiroDHIntegracaoService CriarApiTerceiroDHIntegracaoService()
        {
            var settings = CriarOnlineSettings();
            var dhfactory = CriarDHServiceFactory(settings);
            var bloco = new BlocoDH(settings.Logger, dhfactory);

            return CriarApiTerceiroDHIntegracaoServiceInternal(settings, dhfactory, bloco);
        }

        /// <summary>
        /// Logger padrão
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// Contexto do banco de dados
        /// </summary>
        public ConsumerContext Db { get; private set; }

        /// <summary>
        /// Configurações de contexto do banco de dados
        /// </summary>
        public DbAccessSettings DbSettings { get; private set; }

        /// <summary>
        /// Define o logger
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="dbSettings"></param>
        public ServiceCreator(ILogger logger, DbAccessSettings dbSettings)
        {
            Logger = logger;
            DbSettings = dbSettings;

            try
            {
                Db = new ConsumerContext(DbSettings.ConnectionString);
            }
            catch (Exception ex)
            {
                this.WriteError(ex, "Construtor");
                this.WriteInfo(Regex.Replace(DbSettings.ConnectionString ?? string.Empty, @"(?i)(password|pwd)\s*=\s*[^;]*", "$1=***"));
                throw ex;
            }
        }

        public ServiceCreator(ILogger logger, ConsumerContext ctx)
        {
            Logger = logger;
            Db = ctx;
            DbSettings = new DbAccessSettings()
            {
                ConnectionString = Db.Database.Connection.ConnectionString,
                WriteLog = false
            };
        }

        private T CriarServico<T>(bool inicializar)
            where T : ServiceContext, new()
        {
            if (Db == null)
            {
                throw new System.NullReferenceException("Contexto não definido.");
            }

            var obj = new T()
            {
                Logger = Logger,
                DbSettings = DbSettings,
                Db = Db,
                SrvCreator = this,
            };

            obj.SrvFactory = new ServiceFactory(Logger, Db.Database.Connection.ConnectionString);

            if (inicializar)
            {
                obj.Inicializar();
            }

            return obj;
        }

        /// <summary>
        /// Cria o serviço de autenticação
        /// </summary>
        /// <returns></returns>
        public AuthService CriarAuthService()
        {
            return CriarServico<AuthService>(true);
        }

        /// <summary>
        /// Cria o serviço de configuração
        /// </summary>
        /// <returns></returns>
        public ConfiguracaoService CriarConfiguracaoService()
        {
            return CriarServico<ConfiguracaoService>(true);
        }

        /// <summary>
        /// Cria o serviço de configuração fiscal específica do ICMS
        /// </summary>
        /// <returns></returns>
        public ConfigIcmsService CriarConfigIcmsService()
        {
            return CriarServico<ConfigIcmsService>(true);
        }

        /// <summary>
        /// Cria o serviço de configuração da NFCe
        /// </summary>
        /// <returns></returns>
        public ConfigNFCeService CriarConfigNFCeService()
        {
            return CriarServico<ConfigNFCeService>(true);
        }

        /// <summary>
        /// Cria o serviço de calculadora fiscal V2
        /// </summary>
        /// <returns></returns>
        public CalculadoraFiscalService CriarCalculadoraFiscalService()
        {
            return CriarServico<CalculadoraFiscalService>(true);
        }

        /// <summary>
        /// Cria o serviço de contato
        /// </summary>
        /// <returns></returns>
        public ContatoService CriarContatoService()
        {
            return CriarServico<ContatoService>(true);
        }

        /// <summary>
        /// Cria o serviço da estação
        /// </summary>
        /// <returns></returns>
        public EstacaoService CriarEstacaoService()
        {
            return CriarServico<EstacaoService>(true);
        }

        /// <summary>
        /// Cria o serviço de cartão fidelidade
        /// </summary>
        /// <returns></returns>
        public FidelidadeService CriarFidelidadeService()
        {
            return CriarServico<FidelidadeService>(true);
        }

        /// <summary>
        /// Cria o serviço de mensagem da fila do Consumer
        /// </summary>
        /// <returns></returns>
        public FilaMensagemService CriarFilaMensagemService()
        {
            return CriarServico<FilaMensagemService>(true);
        }

        /// <summary>
        /// Cria o serviço de forma de pagamento
        /// </summary>
        /// <returns></returns>
        public FormaPagamentoService CriarFormaPagamentoService()
        {
            return CriarServico<FormaPagamentoService>(true);
        }

        /// <summary>
        /// Cria serviço para geração de informações fiscais
        /// </summary>
        /// <returns></returns>
        public GeradorFiscalService CriarGeradorFiscalService()
        {
            return CriarServico<GeradorFiscalService>(true);
        }

        /// <summary>
        /// Cria serviço de informações fiscais
        /// </summary>
        /// <returns></returns>
        public InfoService CriarInfoService()
        {
            return CriarServico<InfoService>(true);
        }

        /// <summary>
        /// Cria o serviço de manutenção da database
        /// </summary>
        /// <returns></returns>
        public ManutencaoBDService CriarManutencaoBDService()
        {
            return CriarServico<ManutencaoBDService>(true);
        }

        /// <summary>
        /// Cria o serviço de integração com o provedore de API do meldania
        /// </summary>
        /// <returns></returns>
        public MeldaNiaService CriarMeldaNiaService()
        {
            return CriarServico<MeldaNiaService>(true);
        }

        /// <summary>
        /// Cria o serviço de operadora de cartão
        /// </summary>
        /// <returns></returns>
        public OperadoraCartaoService CriarOperadoraCartaoService()
        {
            return CriarServico<OperadoraCartaoService>(true);
        }

        /// <summary>
        /// Cria o serviço de registro de pagamentos
        /// </summary>
        /// <returns></returns>
        public PagamentoService CriarPagamentoService()
        {
            return CriarServico<PagamentoService>(true);
        }

        /// <summary>
        /// Cria o serviço de pedido
        /// </summary>
        /// <returns></returns>
        public PedidoService CriarPedidoService()
        {
            return CriarServico<PedidoService>(true);
        }

        /// <summary>
        /// Cria o serviço de notas de venda
        /// </summary>
        /// <returns></returns>
        public PedidoComumService CriarPedidoComumService()
        {
            return CriarServico<PedidoComumService>(true);
        }

        /// <summary>
        /// Cria o modelo de configurações do projeto de integração DeliveryHub
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public DeliveryIntegration.Domain.Models.ConsumerSettingsModel CriarConsumerSettingsModel(PedidoOnlineSettings settings)
        {
            return CriarConsumerSettingsModelInternal(settings);
        }

        /// <summary>
        /// Cria o serviço de dados do Pedido Online
        /// </summary>
        /// <returns></returns>
        public PedidoOnlineDataService CriarPedidoOnlineDataService()
        {
            return CriarServico<PedidoOnlineDataService>(true);
        }

        /// <summary>
        /// Cria o serviço de reclassificação fiscal
        /// </summary>
        /// <returns></returns>
        public ReclassificacaoService CriarReclassificacaoService()
        {
            return CriarServico<ReclassificacaoService>(true);
        }

        /// <summary>
        /// Cria o serviço de smart delivery
        /// </summary>
        /// <returns></returns>
        public SmartDeliveryService CriarSmartDeliveryService()
        {
            return CriarServico<SmartDeliveryService>(true);
        }

        /// <summary>
        /// Cria o serviço de taxas de entregas
        /// </summary>
        /// <returns></returns>
        public TaxaEntregaService CriarTaxaEntregaService()
        {
            return CriarServico<TaxaEntregaService>(true);
        }

        /// <summary>
        /// Cria o serviço de configuração TEF
        /// </summary>
        /// <returns></returns>
        public TefConfigService CriarTefConfigService()
        {
            return CriarServico<TefConfigService>(true);
        }

        /// <summary>
        /// Cria o serviço de transacoes TEF
        /// </summary>
        /// <returns></returns>
        public TefTransacaoService CriarTefTransacaoService()
        {
            return CriarServico<TefTransacaoService>(true);
        }

        /// <summary>
        /// Cria o serviço de tributos para itens de venda
        /// </summary>
        /// <returns></returns>
        public TributoService CriarTributoService()
        {
            return CriarServico<TributoService>(true);
        }

        /// <summary>
        /// Cria o serviço de validação fiscal
        /// </summary>
        /// <returns></returns>
        public ValidadorFiscalService CriarValidadorFiscalService()
        {
            return CriarServico<ValidadorFiscalService>(true);
        }

        /// <summary>
        /// Cria o serviço de vendas do novo módulo fiscal
        /// </summary>
        /// <returns></returns>
        public VendaService CriarVendaService()
        {
            return CriarServico<VendaService>(true);
        }

        /// <summary>
        /// Cria o serviço do wizard
        /// </summary>
        /// <returns></returns>
        public WizardService CriarWizardService()
        {
            return CriarServico<WizardService>(true);
        }

        public MeuDeliveryService CriarMeuDeliveryService()
        {
            return CriarServico<MeuDeliveryService>(true);
        }

    }
}
