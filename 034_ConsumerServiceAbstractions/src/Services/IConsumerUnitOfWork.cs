/*
 * Groups the entity repositories under one IUnitOfWork, each as a get-only property, so callers
 * reach every table through the same unit. Where a repository's interface is declared alongside,
 * its extra queries sit next to the inherited CRUD operations. Command-style queries live on
 * IConsumerCmdUnitOfWork instead, so code needing both works with two separate units.
 */
using Consumer.Abstractions.Data.V2;
using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.ServiceAbstractions.Services
{
    public interface IConsumerUnitOfWork : IUnitOfWork
    {
        IAcessoRepository Acesso { get; }

        IAgendaRepository Agenda { get; }

        IAgendaDiaRepository AgendaDia { get; }

        IAparenciaRepository Aparencia { get; }

        IAppRepository App { get; }

        IAppDeliveryConfigRepository AppDeliveryConfig { get; }

        ICaixaRepository Caixa { get; }

        ICaixaOperacaoRepository CaixaOperacao { get; }

        ICampanhaRepository Campanha { get; }

        ICampanhaContatoRepository CampanhaContato { get; }

        ICampanhaExtratoRepository CampanhaExtrato { get; }

        ICanalEnvioRepository CanalEnvio { get; }

        ICategoriaContaRepository CategoriaConta { get; }

        IComboItemRepository ComboItem { get; }

        IComboItemOpcaoRepository ComboItemOpcao { get; }

        IConnectConfigRepository ConnectConfig { get; }

        /// <summary>
        /// Config, Configuracao, ConfigLocal, ConfigIcms, ConfigNfce, ConfigEstacao and
        /// ConnectConfig are all separate repositories, so choose one by its interface type.
        /// </summary>
        IConfigRepository Config { get; }

        IConfigIcmsRepository ConfigIcms { get; }

        IConfigLocalRepository ConfigLocal { get; }

        IConfigNfceRepository ConfigNfce { get; }

        IConfigEstacaoRepository ConfigEstacao { get; }

        IConfiguracaoRepository Configuracao { get; }

        IConfiguracaoTextoRepository ConfiguracaoTexto { get; }

        IContaCorrenteRepository ContaCorrente { get; }

        IContaPagarRepository ContaPagar { get; }

        IContatoRepository Contato { get; }

        ICrmCampanhaRepository CrmCampanha { get; }

        ICrmCampanhaClienteRepository CrmCampanhaCliente { get; }

        ICrmCampanhaEnvioRepository CrmCampanhaEnvio { get; }

        ICrmClienteRepository CrmCliente { get; }

        ICrmSegmentoRepository CrmSegmento { get; }

        ICrmSegmentoConfigRepository CrmSegmentoConfig { get; }

        ICrmStatusCampanhaRepository CrmStatusCampanha { get; }

        ICrmTipoCampanhaRepository CrmTipoCampanha { get; }

        ICupomRepository Cupom { get; }

        ICupomAgendaRepository CupomAgenda { get; }

        /// <summary>
        /// Separate from the DbCmd repository on the command unit of work.
        /// </summary>
        IDbRepository Db { get; }

        IDeliveryRepository Delivery { get; }

        IEnderecoRepository Endereco { get; }

        IEstacaoRepository Estacao { get; }

        IEstoqueMovimentacaoRepository EstoqueMovimentacao { get; }

        IEtiquetaRepository Etiqueta { get; }

        IFormaPagamentoRepository FormaPagamento { get; }

        IFormaPagamentoPrazoRepository FormaPagamentoPrazo { get; }

        IFilaMensagemRepository FilaMensagem { get; }

        IHistoricoBackupRepository HistoricoBackup { get; }

        IIFoodPedidoRepository IFoodPedido { get; }

        IIFoodPedidoEventoRepository IFoodPedidoEvento { get; }

        IItemPedidoFichaRepository ItemPedidoFicha { get; }

        IItemPedidoTransfRepository ItemPedidoTransf { get; }

        IItemPedidoWizardOpcaoRepository ItemPedidoWizardOpcao { get; }

        IKeyDataRepository KeyData { get; }

        ILogRepository Log { get; }

        ILogGeralRepository LogGeral { get; }

        /// <summary>
        /// Holds orders received from the MeldaNia integration.
        /// </summary>
        IMeldaNiaPedidoRepository MeldaNiaPedido { get; }

        IMesaComandaBloqueadaRepository MesaComandaBloqueada { get; }

        INfceRepository Nfce { get; }

        INfeRepository Nfe { get; }

        INotificacaoRepository Notificacao { get; }

        INotificacaoLeituraRepository NotificacaoLeitura { get; }

        IObservacaoRepository Observacao { get; }

        IPagamentoRepository Pagamento { get; }

        IPagamentoPrevistoRepository PagamentoPrevisto { get; }

        IPedidoRepository Pedido { get; }

        IPedidoCardapioRepository PedidoCardapio { get; }

        IPedidoGrupoEntregaRepository PedidoGrupoEntrega { get; }

        IPedidoImpressaoRepository PedidoImpressao { get; }

        IPedidoItemRepository PedidoItem { get; }

        IPedidoOrigemRepository PedidoOrigem { get; }

        IPedidoSenhaRepository PedidoSenha { get; }

        IPosRepository Pos { get; }

        /// <summary>
        /// Besides CRUD over PRODUTOS, returns the PRODUTOS for a codProdutoDetalhe through
        /// SelecionarPorDetalhe.
        /// </summary>
        IProdutoRepository Produto { get; }

        IProdutoDetalheRepository ProdutoDetalhe { get; }

        IProdutoDetalheComplementoRepository ProdutoDetalheComplemento { get; }

        IProdutoDetalheWizardRepository ProdutoDetalheWizard { get; }

        IProdutoFichaRepository ProdutoFicha { get; }

        /// <summary>
        /// Adds ListarComTamanhoAtivo, which takes a somentePersonalizavel flag, to CRUD over
        /// PRODUTOPERSONALIZADO.
        /// </summary>
        IProdutoPersonalizadoRepository ProdutoPersonalizado { get; }

        /// <summary>
        /// SelecionarTamanhosProduto returns a sequence of PRODUTOTAMANHO rows for one codProduto.
        /// </summary>
        IProdutoTamanhoRepository ProdutoTamanho { get; }

        IPromocaoRepository Promocao { get; }

        /// <summary>
        /// SelecionarPorDia takes a promotion code and an int day value and returns one
        /// PROMOCAOAGENDA.
        /// </summary>
        IPromocaoAgendaRepository PromocaoAgenda { get; }

        IPromocaoProdutoDetalheRepository PromocaoProdutoDetalhe { get; }

        ISolicitacaoPagamentoRepository SolicitacaoPagamento { get; }

        ITaxaEntregaRepository TaxaEntrega { get; }

        ITefAdquirenteRepository TefAdquirente { get; }

        ITipoEntregaRepository TipoEntrega { get; }

        ISituacaoBackupRepository SituacaoBackup { get; }

        /// <summary>
        /// Uses short, not int, as its CRUD type argument, so keys passed to the inherited
        /// operations must fit in a short. SelecionarSigla looks up a row by its sigla string.
        /// </summary>
        IUnidadeComercializacaoRepository UnidadeComercializacao { get; }

        /// <summary>
        /// Adds Selecionar by user code and SelecionarContato by contact code, and each returns one
        /// USUARIOS.
        /// </summary>
        IUsuarioRepository Usuario { get; }

        /// <summary>
        /// Extends only IRepository, not CRUD, and offers TestarConexao, which takes a logger and
        /// returns a bool.
        /// </summary>
        IUtilRepository Util { get; }

        IWizardRepository Wizard { get; }

        IWizardPerguntaRepository WizardPergunta { get; }

        IWizardOpcaoRepository WizardOpcao { get; }
    }
}
