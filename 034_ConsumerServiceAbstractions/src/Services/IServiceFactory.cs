/*
 * Central factory through which callers obtain every application service instead of constructing
 * implementations directly. It also exposes a read-only Logger and a settable OrigemOperacao,
 * which are state on the factory itself. Most Criar methods take an IUnitOptions that carries the
 * unit of work and database settings. Some give it a null default so callers may omit it. A few
 * take no options at all.
 */
using Consumer.CommonObjects.Logging;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.ChatBots;
using Consumer.ServiceAbstractions.Services.Configuracoes;
using Consumer.ServiceAbstractions.Services.Connect;
using Consumer.ServiceAbstractions.Services.Credenciais;
using Consumer.ServiceAbstractions.Services.Crm;
using Consumer.ServiceAbstractions.Services.Cupons;
using Consumer.ServiceAbstractions.Services.Financas;
using Consumer.ServiceAbstractions.Services.Fiscal;
using Consumer.ServiceAbstractions.Services.Geral;
using Consumer.ServiceAbstractions.Services.Licenca;
using Consumer.ServiceAbstractions.Services.Pedidos;
using Consumer.ServiceAbstractions.Services.Produtos;
using Consumer.ServiceAbstractions.Services.Promocoes;
using Consumer.ServiceAbstractions.Services.Regras;
using Consumer.ServiceAbstractions.Services.Resumos;

namespace Consumer.ServiceAbstractions.Services;

public interface IServiceFactory
{
    /// <summary>
    /// Get-only, so callers can log through the factory but cannot replace its logger.
    /// </summary>
    ILogger Logger { get; }
    /// <summary>
    /// Several OrigemOperacao names are aliases. ComandaMobile, Comanda, Mobile and PDVBalcao all
    /// equal 2, and INTERFACE_PDV equals Desktop (1). Comparisons on this property therefore cannot
    /// tell those names apart.
    /// </summary>
    OrigemOperacao OrigemOperacao { get; set; }

    /// <summary>
    /// The two hub services and the configuration service take no IUnitOptions, so callers cannot
    /// hand them a unit of work through this factory.
    /// </summary>
    IVendaHubService CriarVendaHubService();
    IFinanceiroHubService CriarFinanceiroHubService();

    IConfiguracaoService CriarConfiguracaoService();
    /// <summary>
    /// The null default is a C# compile-time constant copied into each call site. Changing a
    /// default here only affects callers after they are recompiled.
    /// </summary>
    IAcessoService CriarAcessoService(IUnitOptions options = null);
    /// <summary>
    /// No default here: every call must pass an argument, although an explicit null still compiles.
    /// </summary>
    IAgendaService CriarAgendaService(IUnitOptions options);
    IAppService CriarAppService(IUnitOptions options);
    ICalculoPrecoService CriarCalculoPrecoService(IUnitOptions options);
    ICaixaService CriarCaixaService(IUnitOptions options = null);
    ICampanhaService CriarCampanhaService(IUnitOptions options = null);
    ICanalEnvioService CriarCanalEnvioService(IUnitOptions options);
    IChatBotMessageService CriarChatBotMessageService(IUnitOptions options);
    ICategoriaService CriarCategoriaService(IUnitOptions options);
    /// <summary>
    /// The parameter is named settings, but it is the same IUnitOptions type as in the other
    /// methods.
    /// </summary>
    ICategoriaContaService CriarCategoriaContaService(IUnitOptions settings);
    IClearService CriarClearService(IUnitOptions options);
    IClienteService CriarClienteService(IUnitOptions options = null);
    IComumPedidoService CriarComumPedidoService(IUnitOptions options);
    IConfigService CriarConfigService(IUnitOptions options);
    IConfigEstacaoService CriarConfigEstacaoService(IUnitOptions options = null);
    IConfigIcmsService CriarConfigIcmsService(IUnitOptions options);
    IConfigIntegracaoDeliveryacaoService CriarConfigIntegracaoDeliveryacaoService(IUnitOptions options);
    IConfiguracaoTextoService CriarConfiguracaoTextoService(IUnitOptions options = null);
    IConnectService CriarConnectService(IUnitOptions options);
    IConsolidadoService CriarConsolidadoService(IUnitOptions options);
    IContaCorrenteService CriarContaCorrenteService(IUnitOptions options = null);
    IContatoService CriarContatoService(IUnitOptions options = null);
    ICrmCampanhaService CriarCrmCampanhaService(IUnitOptions options);
    ICrmClienteService CriarCrmClienteService(IUnitOptions options);
    ICrmDashboardService CriarCrmDashboardService(IUnitOptions options);
    ICrmSegmentoService CriarCrmSegmentoService(IUnitOptions options);
    ICrmTipoCampanhaService CriarCrmTipoCampanhaService(IUnitOptions options);
    ICupomService CriarCupomService(IUnitOptions options);
    IDbService CriarDbService(IUnitOptions options);
    IDeliveryService CriarDeliveryService(IUnitOptions options);
    IEnderecoService CriarEnderecoService(IUnitOptions options);
    IEstacaoService CriarEstacaoService(IUnitOptions options);
    IEstoqueService CriarEstoqueService(IUnitOptions options);
    IFormaPagamentoService CriarFormaPagamentoService(IUnitOptions options = null);
    IFidelidadeService CriarFidelidadeService(IUnitOptions options = null);
    IFilaMensagemService CriarFilaMensagemService(IUnitOptions options = null);
    IIFoodService CriarIFoodService(IUnitOptions options);
    /// <summary>
    /// Another method whose IUnitOptions parameter is named settings.
    /// </summary>
    IImpressaoService CriarImpressaoService(IUnitOptions settings);
    IIntegracaoConfigService CriarIntegracaoConfigService(IUnitOptions settings);
    IIntegracaoPedidoService CriarIntegracaoPedidoService(IUnitOptions options);
    IItemPedidoService CriarItemPedidoService(IUnitOptions options = null);
    ILicencaService CriarLicencaService(IUnitOptions options);
    ILogService CriarLogService(IUnitOptions options);
    ILogGeralService CriarLogGeralService(IUnitOptions options = null);
    IManutencaoBDService CriarManutencaoBDService(IUnitOptions options);
    IMensagemService CriarMensagemService(IUnitOptions options);
    IMeldaNiaService CriarMeldaNiaService(IUnitOptions options);
    IMeldaNiaGuidService CriarMeldaNiaGuidService(IUnitOptions options);
    INFComumService CriarNFComumService(IUnitOptions options);
    INFConfigService CriarNFConfigService(IUnitOptions options = null);
    INFCeService CriarNFCeService(IUnitOptions options);
    INFeService CriarNFeService(IUnitOptions options);
    IMonitorPreparoService CriarMonitorPreparoService(IUnitOptions options);
    INotificacaoService CriarNotificacaoService(IUnitOptions options);
    IOperadoraCartaoService CriarOperadoraCartaoService(IUnitOptions options = null);
    IPagamentoService CriarPagamentoService(IUnitOptions options = null);
    IPedidoService CriarPedidoService(IUnitOptions options);
    IPedidoImpressaoService CriarPedidoImpressaoService(IUnitOptions options);
    /// <summary>
    /// Unlike its neighbours, this method name has no Service suffix even though it returns
    /// IPedidoOrigemService. Search for CriarPedidoOrigem when tracing its callers.
    /// </summary>
    IPedidoOrigemService CriarPedidoOrigem(IUnitOptions options);
    IPerguntaService CriarPerguntaService(IUnitOptions options = null);
    IPixOnlineService CriarPixOnlineService(IUnitOptions options = null);
    IPosService CriarPosService(IUnitOptions options = null);
    IProdutoService CriarProdutoService(IUnitOptions options = null);
    IProdutoHubService CriarProdutoHubService(IUnitOptions options = null);
    IProdutoInfoService CriarProdutoInfoService(IUnitOptions options = null);
    IProdutoPersonalizadoService CriarProdutoPersonalizadoService(IUnitOptions options = null);
    IPromocaoService CriarPromocaoService(IUnitOptions options);
    IResumoCupomService CriarResumoCupomService(IUnitOptions options = null);
    ISolicitacaoPagamentoService CriarSolicitacaoPagamentoService(IUnitOptions options = null);
    ITefAdquirenteService CriarTefAdquirenteService(IUnitOptions options);
    /// <summary>
    /// Same naming exception: CriarTipoEntrega returns ITipoEntregaService.
    /// </summary>
    ITipoEntregaService CriarTipoEntrega(IUnitOptions options);
    IUnidadeComercializacaoService CriarUnidadeComercializacaoService(IUnitOptions options);
    IValidacaoService CriarValidacaoService(IUnitOptions options);
    IWizardService CriarWizardService(IUnitOptions options = null);
}
