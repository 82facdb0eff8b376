/*
 * Gives the consumer services one object that reaches every data repository, with each repository
 * built on the same ConsumerContext. The constructor hands the context to the EFUnitOfWork base
 * class, and each repository property later reads it back through the inherited Context member.
 * Repositories are created lazily. A property's first read builds the concrete repository and
 * stores it in its private field, and every later read on the same instance returns that stored
 * object. Nothing is built up front, so a unit of work whose caller touches only two repositories
 * only ever constructs two.
 */
using Consumer.Abstractions.Data.V2;
using Consumer.ServiceAbstractions.Repositories;
using Consumer.Services.Infra.Repositories;
using Consumer.ServiceAbstractions.Services;

using CALVONO.Consumer.Data;
using CALVONO.Common.Data.EF;
using CALVONO.Common.Data.EF.Patterns.V2;

using CALVONO.Consumer.Data.Context;



namespace Consumer.Services.Infra
{
    /// <summary>
    /// Each public property is backed by exactly one private field and returns an interface type.
    /// Callers never see the concrete repository classes, so the class a property builds can be
    /// swapped inside its getter without touching any caller. The properties have no setters, so
    /// code outside this class cannot replace a cached repository.
    /// </summary>
    public class ConsumerUnitOfWork : EFUnitOfWork<ConsumerContext>, IConsumerUnitOfWork
    {

        #region Private Members

        /// <summary>
        /// Every field starts as null by C# default and is assigned only inside its matching
        /// getter, never in the constructor. A null field therefore means that this property has
        /// not yet been read successfully on this instance.
        /// </summary>
        private IAcessoRepository repAcesso;
        private IAgendaRepository repAgenda;
        private IAgendaDiaRepository repAgendaDia;
        private IAparenciaRepository repAparencia;
        private IAppRepository repApp;
        private IAppDeliveryConfigRepository repAppDeliveryConfig;
        private ICaixaRepository repCaixa;
        private ICaixaOperacaoRepository repCaixaOperacao;
        private ICampanhaRepository repCampanha;
        private ICampanhaContatoRepository repCampanhaContato;
        private ICampanhaExtratoRepository repCampanhaExtrato;
        private ICanalEnvioRepository repCanalEnvio;
        private ICategoriaContaRepository repCategoriaConta;
        private IComboItemRepository repComboItem;
        private IComboItemOpcaoRepository repComboItemOpcao;
        private IConnectConfigRepository repConnectConfig;
        /// <summary>
        /// repConfig and repConfigIcms are distinct fields, so the Config and ConfigIcms properties
        /// keep separate caches even though their names share a prefix.
        /// </summary>
        private IConfigRepository repConfig;
        private IConfigIcmsRepository repConfigIcms;
        private IConfigLocalRepository repConfigLocal;
        private IConfigNfceRepository repConfigNfce;
        private IConfigEstacaoRepository repConfigEstacao;
        private IConfiguracaoRepository repConfiguracao;
        private IConfiguracaoTextoRepository repConfiguracaoTexto;
        private IContaCorrenteRepository repContaCorrente;
        private IContaPagarRepository repContaPagar;
        private IContatoRepository repContato;
        private ICrmCampanhaRepository repCrmCampanha;
        private ICrmCampanhaClienteRepository repCrmCampanhaCliente;
        private ICrmCampanhaEnvioRepository repCrmCampanhaEnvio;
        private ICrmClienteRepository repCrmCliente;
        private ICrmSegmentoRepository repCrmSegmento;
        private ICrmSegmentoConfigRepository repCrmSegmentoConfig;
        private ICrmStatusCampanhaRepository repCrmStatusCampanha;
        private ICrmTipoCampanhaRepository repCrmTipoCampanha;
        private ICupomRepository repCupom;
        private ICupomAgendaRepository repCupomAgenda;
        /// <summary>
        /// repDb holds a repository created exactly like the entity repositories, over the same
        /// context, with no extra setup in this class.
        /// </summary>
        private IDbRepository repDb;
        private IDeliveryRepository repDelivery;
        private IEnderecoRepository repEndereco;
        private IEstacaoRepository repEstacao;
        /// <summary>
        /// repEstoque backs the EstoqueMovimentacao property. This is the one field whose name is
        /// not rep followed by the property name, so it must be matched by hand when editing that
        /// getter.
        /// </summary>
        private IEstoqueMovimentacaoRepository repEstoque;
        private IEtiquetaRepository repEtiqueta;
        private IFormaPagamentoRepository repFormaPagamento;
        private IFormaPagamentoPrazoRepository repFormaPagamentoPrazo;
        private IFilaMensagemRepository repFilaMensagem;
        private IHistoricoBackupRepository repHistoricoBackup;
        private IIFoodPedidoRepository repIFoodPedido;
        private IIFoodPedidoEventoRepository repIFoodPedidoEvento;
        private IItemPedidoFichaRepository repItemPedidoFicha;
        private IItemPedidoTransfRepository repItemPedidoTransf;
        private IItemPedidoWizardOpcaoRepository repItemPedidoWizardOpcao;
        private IKeyDataRepository repKeyData;
        private ILogRepository repLog;
        private ILogGeralRepository repLogGeral;
        private IMeldaNiaPedidoRepository repMeldaNiaPedido;
        private IMesaComandaBloqueadaRepository repMesaComandaBloqueada;
        private INfceRepository repNfce;
        private INfeRepository repNfe;
        private INotificacaoRepository repNotificacao;
        private INotificacaoLeituraRepository repNotificacaoLeitura;
        private IObservacaoRepository repObservacao;
        private IPagamentoRepository repPagamento;
        private IPagamentoPrevistoRepository repPagamentoPrevisto;
        private IPedidoRepository repPedido;
        private IPedidoCardapioRepository repPedidoCardapio;
        private IPedidoGrupoEntregaRepository repPedidoGrupoEntrega;
        private IPedidoImpressaoRepository repPedidoImpressao;
        private IPedidoItemRepository repPedidoItem;
        private IPedidoOrigemRepository repPedidoOrigem;
        private IPedidoSenhaRepository repPedidoSenha;
        private IPosRepository repPos;
        private IProdutoRepository repProduto;
        private IProdutoDetalheRepository repProdutoDetalhe;
        private IProdutoDetalheComplementoRepository repProdutoDetalheComplemento;
        private IProdutoDetalheWizardRepository repProdutoDetalheWizard;
        private IProdutoFichaRepository repProdutoFicha;
        private IProdutoPersonalizadoRepository repProdutoPersonalizado;
        private IProdutoTamanhoRepository repProdutoTamanho;
        private IPromocaoRepository repPromocao;
        private IPromocaoAgendaRepository repPromocaoAgenda;
        private IPromocaoProdutoDetalheRepository repPromocaoProdutoDetalhe;
        private ISolicitacaoPagamentoRepository repSolicitacaoPagamento;
        private ITaxaEntregaRepository repTaxaEntrega;
        private ITefAdquirenteRepository repTefAdquirente;
        private ITipoEntregaRepository repTipoEntrega;
        private ISituacaoBackupRepository repSituacaoBackup;
        private IUnidadeComercializacaoRepository repUnidadeComercializacao;
        private IUsuarioRepository repUsuario;
        private IUtilRepository repUtil;
        private IWizardRepository repWizard;
        private IWizardPerguntaRepository repWizardPergunta;
        /// <summary>
        /// No code in this class sets these fields back to null, so a created repository stays
        /// cached for as long as this unit of work is alive.
        /// </summary>
        private IWizardOpcaoRepository repWizardOpcao;






        #endregion


        #region Constructors

        /// <summary>
        /// Stores nothing of its own. The context goes to the base class, and every repository
        /// field stays null until its property is first read. Two units of work built separately
        /// keep separate repository caches, so a repository is never shared between them through
        /// this class.
        /// </summary>
        public ConsumerUnitOfWork(ConsumerContext context) : base(context)
        {

        }

        #endregion


        #region Repositories

        /// <summary>
        /// Worked trace: the first read finds repAcesso null, builds an AcessoRepository over
        /// this.Context and stores it. A second read finds the field set and returns that same
        /// object, so both reads yield reference-equal results.
        /// </summary>
        public IAcessoRepository Acesso
        {
            get
            {
                // The null test is what limits construction to one time per instance. Without it,
                // every read would build a fresh repository and drop the previous one.
                if (repAcesso == null)
                    repAcesso = new AcessoRepository(this.Context);
                // Returns the cached field rather than a new object, so any state an
                // AcessoRepository keeps between calls carries over to later reads.
                return repAcesso;
            }
        }

        /// <summary>
        /// Agenda and AgendaDia use separate fields, so reading one never creates the other. Each
        /// is built on its own first read.
        /// </summary>
        public IAgendaRepository Agenda
        {
            get
            {
                if (repAgenda == null)
                    repAgenda = new AgendaRepository(this.Context);
                return repAgenda;
            }
        }

        public IAgendaDiaRepository AgendaDia
        {
            get
            {
                if (repAgendaDia == null)
                    repAgendaDia = new AgendaDiaRepository(this.Context);
                return repAgendaDia;
            }
        }

        /// <summary>
        /// Like every getter here, this reads no other repository property. The order in which
        /// callers touch Aparencia and the rest therefore does not matter.
        /// </summary>
        public IAparenciaRepository Aparencia
        {
            get
            {
                if (repAparencia == null)
                    repAparencia = new AparenciaRepository(this.Context);
                return repAparencia;
            }
        }

        /// <summary>
        /// Reading App several times yields one AppRepository, so a caller that keeps the returned
        /// reference and one that reads the property again are working with the same object.
        /// </summary>
        public IAppRepository App
        {
            get
            {
                if (repApp == null)
                    repApp = new AppRepository(this.Context);
                return repApp;
            }
        }

        public IAppDeliveryConfigRepository AppDeliveryConfig
        {
            get
            {
                if (repAppDeliveryConfig == null)
                    repAppDeliveryConfig = new AppDeliveryConfigRepository(this.Context);
                return repAppDeliveryConfig;
            }
        }

        /// <summary>
        /// Caixa and CaixaOperacao both pass this.Context. If the base class returns one context
        /// for the whole lifetime, work done through either repository goes into that same context.
        /// </summary>
        public ICaixaRepository Caixa
        {
            get
            {
                if (repCaixa == null)
                    repCaixa = new CaixaRepository(this.Context);
                return repCaixa;
            }
        }

        public ICaixaOperacaoRepository CaixaOperacao
        {
            get
            {
                // Context is read here at first access, not in the constructor. A cached
                // CaixaOperacaoRepository keeps whatever Context returned at that moment.
                if (repCaixaOperacao == null)
                    repCaixaOperacao = new CaixaOperacaoRepository(this.Context);
                return repCaixaOperacao;
            }
        }

        /// <summary>
        /// The three Campanha properties below are independent lazy slots. Reading Campanha builds
        /// only a CampanhaRepository, and CampanhaContato and CampanhaExtrato remain null until
        /// they are read themselves.
        /// </summary>
        public ICampanhaRepository Campanha
        {
            get
            {
                if (repCampanha == null)
                    repCampanha = new CampanhaRepository(this.Context);
                return repCampanha;
            }
        }

        public ICampanhaContatoRepository CampanhaContato
        {
            get
            {
                if (repCampanhaContato == null)
                    repCampanhaContato = new CampanhaContatoRepository(this.Context);
                return repCampanhaContato;
            }
        }

        public ICampanhaExtratoRepository CampanhaExtrato
        {
            get
            {
                if (repCampanhaExtrato == null)
                    repCampanhaExtrato = new CampanhaExtratoRepository(this.Context);
                return repCampanhaExtrato;
            }
        }

        /// <summary>
        /// Same lazy pattern. CanalEnvio is built only when a caller actually needs it, so a unit
        /// of work that never reads it never pays for its construction.
        /// </summary>
        public ICanalEnvioRepository CanalEnvio
        {
            get
            {
                if (repCanalEnvio == null)
                    repCanalEnvio = new CanalEnvioRepository(this.Context);
                return repCanalEnvio;
            }
        }

        public ICategoriaContaRepository CategoriaConta
        {
            get
            {
                if (repCategoriaConta == null)
                    repCategoriaConta = new CategoriaContaRepository(this.Context);
                return repCategoriaConta;
            }
        }

        /// <summary>
        /// ComboItem and ComboItemOpcao are cached in different fields. Replacing the concrete
        /// class used for one leaves the other untouched.
        /// </summary>
        public IComboItemRepository ComboItem
        {
            get
            {
                if (repComboItem == null)
                    repComboItem = new ComboItemRepository(this.Context);
                return repComboItem;
            }
        }

        public IComboItemOpcaoRepository ComboItemOpcao
        {
            get
            {
                if (repComboItemOpcao == null)
                    repComboItemOpcao = new ComboItemOpcaoRepository(this.Context);
                return repComboItemOpcao;
            }
        }

        /// <summary>
        /// ConnectConfig and the Config properties that follow each have their own field. A read of
        /// one never triggers construction of another.
        /// </summary>
        public IConnectConfigRepository ConnectConfig
        {
            get
            {
                if (repConnectConfig == null)
                    repConnectConfig = new ConnectConfigRepository(this.Context);
                return repConnectConfig;
            }
        }

        public IConfigRepository Config
        {
            get
            {
                // The test uses repConfig, the field declared for Config. Pointing a getter at a
                // sibling's field would make two properties share one cache.
                if (repConfig == null)
                    repConfig = new ConfigRepository(this.Context);
                return repConfig;
            }
        }

        public IConfigIcmsRepository ConfigIcms
        {
            get
            {
                if (repConfigIcms == null)
                    repConfigIcms = new ConfigIcmsRepository(this.Context);
                return repConfigIcms;
            }
        }

        public IConfigLocalRepository ConfigLocal
        {
            get
            {
                if (repConfigLocal == null)
                    repConfigLocal = new ConfigLocalRepository(this.Context);
                return repConfigLocal;
            }
        }

        /// <summary>
        /// ConfigNfce follows the same create-once rule: the first read constructs it, and later
        /// reads return the stored instance.
        /// </summary>
        public IConfigNfceRepository ConfigNfce
        {
            get
            {
                if (repConfigNfce == null)
                    repConfigNfce = new ConfigNfceRepository(this.Context);
                return repConfigNfce;
            }
        }

        public IConfigEstacaoRepository ConfigEstacao
        {
            get
            {
                if (repConfigEstacao == null)
                    repConfigEstacao = new ConfigEstacaoRepository(this.Context);
                return repConfigEstacao;
            }
        }

        /// <summary>
        /// Configuracao and ConfiguracaoTexto are separate properties with separate fields, so the
        /// presence of one cached repository says nothing about the other.
        /// </summary>
        public IConfiguracaoRepository Configuracao
        {
            get
            {
                if (repConfiguracao == null)
                    repConfiguracao = new ConfiguracaoRepository(this.Context);
                return repConfiguracao;
            }
        }

        public IConfiguracaoTextoRepository ConfiguracaoTexto
        {
            get
            {
                if (repConfiguracaoTexto == null)
                    repConfiguracaoTexto = new ConfiguracaoTextoRepository(this.Context);
                return repConfiguracaoTexto;
            }
        }

        /// <summary>
        /// ContaCorrente is built over the same Context value that every other getter passes, so
        /// all repositories created through this instance are handed that context.
        /// </summary>
        public IContaCorrenteRepository ContaCorrente
        {
            get
            {
                if (repContaCorrente == null)
                    repContaCorrente = new ContaCorrenteRepository(this.Context);
                return repContaCorrente;
            }
        }

        public IContaPagarRepository ContaPagar
        {
            get
            {
                if (repContaPagar == null)
                    repContaPagar = new ContaPagarRepository(this.Context);
                return repContaPagar;
            }
        }

        /// <summary>
        /// Contato is independent of the Campanha repositories above. Reading it does not build
        /// CampanhaContato, even though the names overlap.
        /// </summary>
        public IContatoRepository Contato
        {
            get
            {
                if (repContato == null)
                    repContato = new ContatoRepository(this.Context);
                return repContato;
            }
        }

        /// <summary>
        /// The Crm properties that follow form a group only by name. Each getter tests and fills
        /// its own field and does not call the others.
        /// </summary>
        public ICrmCampanhaRepository CrmCampanha
        {
            get
            {
                if (repCrmCampanha == null)
                    repCrmCampanha = new CrmCampanhaRepository(this.Context);
                return repCrmCampanha;
            }
        }

        public ICrmCampanhaClienteRepository CrmCampanhaCliente
        {
            get
            {
                // Constructed only on the first read of CrmCampanhaCliente. If CrmCampanha was
                // already read, that cached repository is left as it is.
                if (repCrmCampanhaCliente == null)
                    repCrmCampanhaCliente = new CrmCampanhaClienteRepository(this.Context);
                return repCrmCampanhaCliente;
            }
        }

        public ICrmCampanhaEnvioRepository CrmCampanhaEnvio
        {
            get
            {
                if (repCrmCampanhaEnvio == null)
                    repCrmCampanhaEnvio = new CrmCampanhaEnvioRepository(this.Context);
                return repCrmCampanhaEnvio;
            }
        }

        public ICrmClienteRepository CrmCliente
        {
            get
            {
                // Worked trace: reading CrmCliente, then CrmSegmento, then CrmCliente again
                // constructs two repositories in total, because the third read finds repCrmCliente
                // already set.
                if (repCrmCliente == null)
                    repCrmCliente = new CrmClienteRepository(this.Context);
                return repCrmCliente;
            }
        }

        public ICrmSegmentoRepository CrmSegmento
        {
            get
            {
                if (repCrmSegmento == null)
                    repCrmSegmento = new CrmSegmentoRepository(this.Context);
                return repCrmSegmento;
            }
        }

        public ICrmSegmentoConfigRepository CrmSegmentoConfig
        {
            get
            {
                if (repCrmSegmentoConfig == null)
                    repCrmSegmentoConfig = new CrmSegmentoConfigRepository(this.Context);
                return repCrmSegmentoConfig;
            }
        }

        public ICrmStatusCampanhaRepository CrmStatusCampanha
        {
            get
            {
                // CrmStatusCampanha is held in its own slot, like its neighbours, and is built
                // only if some caller asks for it.
                if (repCrmStatusCampanha == null)
                    repCrmStatusCampanha = new CrmStatusCampanhaRepository(this.Context);
                return repCrmStatusCampanha;
            }
        }

        public ICrmTipoCampanhaRepository CrmTipoCampanha
        {
            get
            {
                if (repCrmTipoCampanha == null)
                    repCrmTipoCampanha = new CrmTipoCampanhaRepository(this.Context);
                return repCrmTipoCampanha;
            }
        }

        /// <summary>
        /// Cupom and CupomAgenda are cached in separate fields, so each is constructed on its own
        /// first read.
        /// </summary>
        public ICupomRepository Cupom
        {
            get
            {
                if (repCupom == null)
                    repCupom = new CupomRepository(this.Context);
                return repCupom;
            }
        }

        public ICupomAgendaRepository CupomAgenda
        {
            get
            {
                if (repCupomAgenda == null)
                    repCupomAgenda = new CupomAgendaRepository(this.Context);
                return repCupomAgenda;
            }
        }

        /// <summary>
        /// Db gets no special treatment here. What DbRepository does with the context is decided
        /// entirely inside that class.
        /// </summary>
        public IDbRepository Db
        {
            get
            {
                if (repDb == null)
                    repDb = new DbRepository(this.Context);
                return repDb;
            }
        }

        /// <summary>
        /// Delivery is created lazily like the rest. Until a caller reads it, repDelivery stays
        /// null and no DeliveryRepository exists.
        /// </summary>
        public IDeliveryRepository Delivery
        {
            get
            {
                if (repDelivery == null)
                    repDelivery = new DeliveryRepository(this.Context);
                return repDelivery;
            }
        }

        public IEnderecoRepository Endereco
        {
            get
            {
                if (repEndereco == null)
                    repEndereco = new EnderecoRepository(this.Context);
                return repEndereco;
            }
        }

        public IEstacaoRepository Estacao
        {
            get
            {
                if (repEstacao == null)
                    repEstacao = new EstacaoRepository(this.Context);
                return repEstacao;
            }
        }

        /// <summary>
        /// The property name and the backing field name differ here. The getter tests, assigns and
        /// returns repEstoque.
        /// </summary>
        public IEstoqueMovimentacaoRepository EstoqueMovimentacao
        {
            get
            {
                // If this test and the following assignment named different fields, every read
                // would build a new repository. Keep all three uses on repEstoque.
                if (repEstoque == null)
                    repEstoque = new EstoqueMovimentacaoRepository(this.Context);
                return repEstoque;
            }
        }

        public IEtiquetaRepository Etiqueta
        {
            get
            {
                if (repEtiqueta == null)
                    repEtiqueta = new EtiquetaRepository(this.Context);
                return repEtiqueta;
            }
        }

        /// <summary>
        /// FormaPagamento and FormaPagamentoPrazo are cached separately. Each getter checks only
        /// its own field.
        /// </summary>
        public IFormaPagamentoRepository FormaPagamento
        {
            get
            {
                if (repFormaPagamento == null)
                    repFormaPagamento = new FormaPagamentoRepository(this.Context);
                return repFormaPagamento;
            }
        }

        public IFormaPagamentoPrazoRepository FormaPagamentoPrazo
        {
            get
            {
                if (repFormaPagamentoPrazo == null)
                    repFormaPagamentoPrazo = new FormaPagamentoPrazoRepository(this.Context);
                return repFormaPagamentoPrazo;
            }
        }

        public IFilaMensagemRepository FilaMensagem
        {
            get
            {
                if (repFilaMensagem == null)
                    repFilaMensagem = new FilaMensagemRepository(this.Context);
                return repFilaMensagem;
            }
        }

        /// <summary>
        /// HistoricoBackup and SituacaoBackup live in separate fields even though their names
        /// suggest a link. Neither getter builds the other.
        /// </summary>
        public IHistoricoBackupRepository HistoricoBackup
        {
            get
            {
                if (repHistoricoBackup == null)
                    repHistoricoBackup = new HistoricoBackupRepository(this.Context);
                return repHistoricoBackup;
            }
        }

        public IIFoodPedidoRepository IFoodPedido
        {
            get
            {
                if (repIFoodPedido == null)
                    repIFoodPedido = new IFoodPedidoRepository(this.Context);
                return repIFoodPedido;
            }
        }

        public IIFoodPedidoEventoRepository IFoodPedidoEvento
        {
            get
            {
                if (repIFoodPedidoEvento == null)
                    repIFoodPedidoEvento = new IFoodPedidoEventoRepository(this.Context);
                return repIFoodPedidoEvento;
            }
        }

        /// <summary>
        /// The three ItemPedido properties each hold a separate repository. None of them is created
        /// as a side effect of reading Pedido or PedidoItem.
        /// </summary>
        public IItemPedidoFichaRepository ItemPedidoFicha
        {
            get
            {
                if (repItemPedidoFicha == null)
                    repItemPedidoFicha = new ItemPedidoFichaRepository(this.Context);
                return repItemPedidoFicha;
            }
        }

        public IItemPedidoTransfRepository ItemPedidoTransf
        {
            get
            {
                if (repItemPedidoTransf == null)
                    repItemPedidoTransf = new ItemPedidoTransfRepository(this.Context);
                return repItemPedidoTransf;
            }
        }

        public IItemPedidoWizardOpcaoRepository ItemPedidoWizardOpcao
        {
            get
            {
                if (repItemPedidoWizardOpcao == null)
                    repItemPedidoWizardOpcao = new ItemPedidoWizardOpcaoRepository(this.Context);
                return repItemPedidoWizardOpcao;
            }
        }

        /// <summary>
        /// KeyData follows the same rule: it is built once on first read and then reused by every
        /// later read on this instance.
        /// </summary>
        public IKeyDataRepository KeyData
        {
            get
            {
                if (repKeyData == null)
                    repKeyData = new KeyDataRepository(this.Context);
                return repKeyData;
            }
        }

        /// <summary>
        /// If the LogRepository constructor throws, repLog stays null and the exception reaches the
        /// caller. The next read of Log tries construction again.
        /// </summary>
        public ILogRepository Log
        {
            get
            {
                if (repLog == null)
                    repLog = new LogRepository(this.Context);
                return repLog;
            }
        }

        /// <summary>
        /// LogGeral has its own field, so a failure while building Log leaves LogGeral unaffected,
        /// and the reverse holds as well.
        /// </summary>
        public ILogGeralRepository LogGeral
        {
            get
            {
                if (repLogGeral == null)
                    repLogGeral = new LogGeralRepository(this.Context);
                return repLogGeral;
            }
        }

        public IMeldaNiaPedidoRepository MeldaNiaPedido
        {
            get
            {
                if (repMeldaNiaPedido == null)
                    repMeldaNiaPedido = new MeldaNiaPedidoRepository(this.Context);
                return repMeldaNiaPedido;
            }
        }

        /// <summary>
        /// MesaComandaBloqueada is created on demand like every other property here, with no extra
        /// checks and no setup beyond passing the context.
        /// </summary>
        public IMesaComandaBloqueadaRepository MesaComandaBloqueada
        {
            get
            {
                if (repMesaComandaBloqueada == null)
                    repMesaComandaBloqueada = new MesaComandaBloqueadaRepository(this.Context);
                return repMesaComandaBloqueada;
            }
        }

        /// <summary>
        /// Nfce and Nfe are separate slots. Reading one never constructs the other.
        /// </summary>
        public INfceRepository Nfce
        {
            get
            {
                if (repNfce == null)
                    repNfce = new NfceRepository(this.Context);
                return repNfce;
            }
        }

        public INfeRepository Nfe
        {
            get
            {
                if (repNfe == null)
                    repNfe = new NfeRepository(this.Context);
                return repNfe;
            }
        }

        public INotificacaoRepository Notificacao
        {
            get
            {
                if (repNotificacao == null)
                    repNotificacao = new NotificacaoRepository(this.Context);
                return repNotificacao;
            }
        }

        /// <summary>
        /// NotificacaoLeitura is independent of Notificacao. Each getter creates only its own
        /// repository.
        /// </summary>
        public INotificacaoLeituraRepository NotificacaoLeitura
        {
            get
            {
                if (repNotificacaoLeitura == null)
                    repNotificacaoLeitura = new NotificacaoLeituraRepository(this.Context);
                return repNotificacaoLeitura;
            }
        }

        public IObservacaoRepository Observacao
        {
            get
            {
                if (repObservacao == null)
                    repObservacao = new ObservacaoRepository(this.Context);
                return repObservacao;
            }
        }

        /// <summary>
        /// Pagamento and PagamentoPrevisto are held in distinct fields and returned as their own
        /// interface types.
        /// </summary>
        public IPagamentoRepository Pagamento
        {
            get
            {
                if (repPagamento == null)
                    repPagamento = new PagamentoRepository(this.Context);
                return repPagamento;
            }
        }

        public IPagamentoPrevistoRepository PagamentoPrevisto
        {
            get
            {
                if (repPagamentoPrevisto == null)
                    repPagamentoPrevisto = new PagamentoPrevistoRepository(this.Context);
                return repPagamentoPrevisto;
            }
        }

        /// <summary>
        /// Worked trace: a service that reads Pedido, then PedidoItem, then Pedido again ends up
        /// with two constructed repositories, and both reads of Pedido return the same
        /// PedidoRepository.
        /// </summary>
        public IPedidoRepository Pedido
        {
            get
            {
                if (repPedido == null)
                    repPedido = new PedidoRepository(this.Context);
                return repPedido;
            }
        }

        public IPedidoCardapioRepository PedidoCardapio
        {
            get
            {
                if (repPedidoCardapio == null)
                    repPedidoCardapio = new PedidoCardapioRepository(this.Context);
                return repPedidoCardapio;
            }
        }

        /// <summary>
        /// PedidoGrupoEntrega is built only when requested. The other Pedido properties have no
        /// effect on whether it exists.
        /// </summary>
        public IPedidoGrupoEntregaRepository PedidoGrupoEntrega
        {
            get
            {
                if (repPedidoGrupoEntrega == null)
                    repPedidoGrupoEntrega = new PedidoGrupoEntregaRepository(this.Context);
                return repPedidoGrupoEntrega;
            }
        }

        public IPedidoImpressaoRepository PedidoImpressao
        {
            get
            {
                if (repPedidoImpressao == null)
                    repPedidoImpressao = new PedidoImpressaoRepository(this.Context);
                return repPedidoImpressao;
            }
        }

        public IPedidoItemRepository PedidoItem
        {
            get
            {
                if (repPedidoItem == null)
                    repPedidoItem = new PedidoItemRepository(this.Context);
                return repPedidoItem;
            }
        }

        public IPedidoOrigemRepository PedidoOrigem
        {
            get
            {
                if (repPedidoOrigem == null)
                    repPedidoOrigem = new PedidoOrigemRepository(this.Context);
                return repPedidoOrigem;
            }
        }

        /// <summary>
        /// PedidoSenha uses the same lazy pattern, so its construction happens on the thread and at
        /// the moment of the first read.
        /// </summary>
        public IPedidoSenhaRepository PedidoSenha
        {
            get
            {
                if (repPedidoSenha == null)
                    repPedidoSenha = new PedidoSenhaRepository(this.Context);
                return repPedidoSenha;
            }
        }

        public IPosRepository Pos
        {
            get
            {
                if (repPos == null)
                    repPos = new PosRepository(this.Context);
                return repPos;
            }
        }

        /// <summary>
        /// Produto and the ProdutoDetalhe properties below are separate slots. Reading
        /// ProdutoDetalheWizard, for example, constructs only that repository.
        /// </summary>
        public IProdutoRepository Produto
        {
            get
            {
                if (repProduto == null)
                    repProduto = new ProdutoRepository(this.Context);
                return repProduto;
            }
        }

        public IProdutoDetalheRepository ProdutoDetalhe
        {
            get
            {
                if (repProdutoDetalhe == null)
                    repProdutoDetalhe = new ProdutoDetalheRepository(this.Context);
                return repProdutoDetalhe;
            }
        }

        public IProdutoDetalheComplementoRepository ProdutoDetalheComplemento
        {
            get
            {
                // Constructed over this.Context on the first read only. Later reads skip this
                // branch because the field is already set.
                if (repProdutoDetalheComplemento == null)
                    repProdutoDetalheComplemento = new ProdutoDetalheComplementoRepository(this.Context);
                return repProdutoDetalheComplemento;
            }
        }

        public IProdutoDetalheWizardRepository ProdutoDetalheWizard
        {
            get
            {
                if (repProdutoDetalheWizard == null)
                    repProdutoDetalheWizard = new ProdutoDetalheWizardRepository(this.Context);
                return repProdutoDetalheWizard;
            }
        }

        public IProdutoFichaRepository ProdutoFicha
        {
            get
            {
                if (repProdutoFicha == null)
                    repProdutoFicha = new ProdutoFichaRepository(this.Context);
                return repProdutoFicha;
            }
        }

        public IProdutoPersonalizadoRepository ProdutoPersonalizado
        {
            get
            {
                if (repProdutoPersonalizado == null)
                    repProdutoPersonalizado = new ProdutoPersonalizadoRepository(this.Context);
                return repProdutoPersonalizado;
            }
        }

        /// <summary>
        /// ProdutoTamanho is cached like every other property. Once built, the same instance is
        /// returned until this unit of work is discarded.
        /// </summary>
        public IProdutoTamanhoRepository ProdutoTamanho
        {
            get
            {
                if (repProdutoTamanho == null)
                    repProdutoTamanho = new ProdutoTamanhoRepository(this.Context);
                return repProdutoTamanho;
            }
        }

        /// <summary>
        /// Promocao, PromocaoAgenda and PromocaoProdutoDetalhe each test and fill their own field,
        /// so the order in which they are first read does not matter.
        /// </summary>
        public IPromocaoRepository Promocao
        {
            get
            {
                if (repPromocao == null)
                    repPromocao = new PromocaoRepository(this.Context);
                return repPromocao;
            }
        }

        public IPromocaoAgendaRepository PromocaoAgenda
        {
            get
            {
                if (repPromocaoAgenda == null)
                    repPromocaoAgenda = new PromocaoAgendaRepository(this.Context);
                return repPromocaoAgenda;
            }
        }

        public IPromocaoProdutoDetalheRepository PromocaoProdutoDetalhe
        {
            get
            {
                if (repPromocaoProdutoDetalhe == null)
                    repPromocaoProdutoDetalhe = new PromocaoProdutoDetalheRepository(this.Context);
                return repPromocaoProdutoDetalhe;
            }
        }

        /// <summary>
        /// SolicitacaoPagamento has no link to Pagamento here. It gets its own field and its own
        /// lazily built repository.
        /// </summary>
        public ISolicitacaoPagamentoRepository SolicitacaoPagamento
        {
            get
            {
                if (repSolicitacaoPagamento == null)
                    repSolicitacaoPagamento = new SolicitacaoPagamentoRepository(this.Context);
                return repSolicitacaoPagamento;
            }
        }

        public ITaxaEntregaRepository TaxaEntrega
        {
            get
            {
                if (repTaxaEntrega == null)
                    repTaxaEntrega = new TaxaEntregaRepository(this.Context);
                return repTaxaEntrega;
            }
        }

        /// <summary>
        /// TefAdquirente is created only on demand, so a unit of work that never reads it never
        /// constructs a TefAdquirenteRepository.
        /// </summary>
        public ITefAdquirenteRepository TefAdquirente
        {
            get
            {
                if (repTefAdquirente == null)
                    repTefAdquirente = new TefAdquirenteRepository(this.Context);
                return repTefAdquirente;
            }
        }

        public ITipoEntregaRepository TipoEntrega
        {
            get
            {
                if (repTipoEntrega == null)
                    repTipoEntrega = new TipoEntregaRepository(this.Context);
                return repTipoEntrega;
            }
        }

        public ISituacaoBackupRepository SituacaoBackup
        {
            get
            {
                if (repSituacaoBackup == null)
                    repSituacaoBackup = new SituacaoBackupRepository(this.Context);
                return repSituacaoBackup;
            }
        }

        /// <summary>
        /// UnidadeComercializacao follows the same once-per-instance creation as every other getter
        /// in this class.
        /// </summary>
        public IUnidadeComercializacaoRepository UnidadeComercializacao
        {
            get
            {
                if (repUnidadeComercializacao == null)
                    repUnidadeComercializacao = new UnidadeComercializacaoRepository(this.Context);
                return repUnidadeComercializacao;
            }
        }

        /// <summary>
        /// Usuario is cached in repUsuario. Every read after the first on this instance returns
        /// that stored repository.
        /// </summary>
        public IUsuarioRepository Usuario
        {
            get
            {
                if (repUsuario == null)
                    repUsuario = new UsuarioRepository(this.Context);
                return repUsuario;
            }
        }

        /// <summary>
        /// Util is built like the entity repositories, over the same context, with no setup of its
        /// own in this class.
        /// </summary>
        public IUtilRepository Util
        {
            get
            {
                if (repUtil == null)
                    repUtil = new UtilRepository(this.Context);
                return repUtil;
            }
        }

        /// <summary>
        /// Wizard, WizardPergunta and WizardOpcao are independent slots. Reading Wizard does not
        /// build the question or option repositories.
        /// </summary>
        public IWizardRepository Wizard
        {
            get
            {
                if (repWizard == null)
                    repWizard = new WizardRepository(this.Context);
                return repWizard;
            }
        }

        public IWizardPerguntaRepository WizardPergunta
        {
            get
            {
                if (repWizardPergunta == null)
                    repWizardPergunta = new WizardPerguntaRepository(this.Context);
                return repWizardPergunta;
            }
        }

        public IWizardOpcaoRepository WizardOpcao
        {
            get
            {
                // To add another repository, pair a null-initialised field with a getter that
                // tests, assigns and returns that same field, as done here.
                if (repWizardOpcao == null)
                    repWizardOpcao = new WizardOpcaoRepository(this.Context);
                // Returns the instance stored on first read. No code in this class clears it, so
                // it lives as long as the unit of work.
                return repWizardOpcao;
            }
        }
        #endregion

    }
}
