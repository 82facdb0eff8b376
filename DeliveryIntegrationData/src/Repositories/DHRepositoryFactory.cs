/*
 * Each repository class here binds BaseRepositorio to one entity type and its repository
 * interface, adding only a constructor that passes the context through. DHRepositoryFactory hands
 * them out over one ConsumerContext, created lazily from ConnectionString. Call order matters:
 * Initialize disposes that context and starts a new one. Repositories obtained before Initialize
 * keep the disposed context and must be created again from the factory.
 */
using CALVONO.Consumer.Data.Context;
using CALVONO.Consumer.Data.Entities;
using DeliveryIntegration.Domain.Entities;
using DeliveryIntegration.Domain.Interfaces;
using DeliveryIntegration.Domain.Interfaces.Repositories;

namespace DeliveryIntegration.Data.Repositories
{
    /// <summary>
    /// Repository for DeliveryHubProvider; Select(int) converts the int id to the entity's key type
    /// before Find and returns null when nothing matches.
    /// </summary>
    public class DeliveryHubProviderRepositorio : BaseRepositorio<DeliveryHubProvider>, IDeliveryHubProviderRepositorio
    {
        public DeliveryHubProviderRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for OrderIntegrationCancellation; Insert adds and saves at once, returning the
    /// same object it was given.
    /// </summary>
    public class OrderIntegrationCancellationRepositorio : BaseRepositorio<OrderIntegrationCancellation>, IOrderIntegrationCancellationRepositorio
    {
        public OrderIntegrationCancellationRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for OrderIntegrationFaultItem; DeleteAll loads the matching rows, removes them
    /// and returns true even if none matched.
    /// </summary>
    public class OrderIntegrationFaultItemRepositorio : BaseRepositorio<OrderIntegrationFaultItem>, IOrderIntegrationFaultItemRepositorio
    {
        public OrderIntegrationFaultItemRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for OrderIntegrationJson; Refresh reloads an entity from the database, discarding
    /// its unsaved edits.
    /// </summary>
    public class OrderIntegrationJsonRepositorio : BaseRepositorio<OrderIntegrationJson>, IOrderIntegrationJsonRepositorio
    {
        public OrderIntegrationJsonRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for CONTATOS; Update attaches a detached entity and marks every property modified
    /// before saving.
    /// </summary>
    public class ContatoRepositorio : BaseRepositorio<CONTATOS>, IContatoRepositorio
    {
        public ContatoRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for FORMASPAGAMENTO; AddOrUpdate inserts or updates by matching the primary key,
    /// then saves.
    /// </summary>
    public class FormaPagamentoRepositorio : BaseRepositorio<FORMASPAGAMENTO>, IFormaPagamentoRepositorio
    {
        public FormaPagamentoRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for FORMAPAGAMENTOPRAZO; SearchAll returns a deferred query that runs when it is
    /// enumerated.
    /// </summary>
    public class FormaPagamentoPrazoRepositorio : BaseRepositorio<FORMAPAGAMENTOPRAZO>, IFormaPagamentoPrazoRepositorio
    {
        public FormaPagamentoPrazoRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for OPERADORACARTAO; Search and SelectFirstOrDeFault both return the first match,
    /// or null when nothing matches.
    /// </summary>
    public class OperadoraCartaoRepositorio : BaseRepositorio<OPERADORACARTAO>, IOperadoraCartaoRepositorio
    {
        public OperadoraCartaoRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for PRODUTOS; Delete returns false when no row has the given id.
    /// </summary>
    public class ProdutoRepositorio : BaseRepositorio<PRODUTOS>, IProdutoRepositorio
    {
        public ProdutoRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for PRODUTODETALHE; SelectAll exposes the whole set as a query, so callers filter
    /// before it runs.
    /// </summary>
    public class ProdutoDetalheRepositorio : BaseRepositorio<PRODUTODETALHE>, IProdutoDetalheRepositorio
    {
        public ProdutoDetalheRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for PRODUTOPERSONALIZADO; its writes also commit anything pending on the shared
    /// context.
    /// </summary>
    public class ProdutoPersonalizadoRepositorio : BaseRepositorio<PRODUTOPERSONALIZADO>, IProdutoPersonalizadoRepositorio
    {
        public ProdutoPersonalizadoRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for PRODUTOTAMANHO; Delete reports true only when the save wrote at least one
    /// row.
    /// </summary>
    public class ProdutoTamanhoRepositorio : BaseRepositorio<PRODUTOTAMANHO>, IProdutoTamanhoRepositorio
    {
        public ProdutoTamanhoRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for PRODUTODETALHECOMPLEMENTO; Insert saves immediately, so a failing row throws
    /// from SaveChanges right away.
    /// </summary>
    public class ProdutoDetalheComplementoRepositorio : BaseRepositorio<PRODUTODETALHECOMPLEMENTO>, IProdutoDetalheComplementoRepositorio
    {
        public ProdutoDetalheComplementoRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for ETIQUETAS; Update overwrites all columns of the row, not only the changed
    /// ones.
    /// </summary>
    public class EtiquetasRepositorio : BaseRepositorio<ETIQUETAS>, IEtiquetasRepositorio
    {
        public EtiquetasRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for COMBOITEM; Search returns the first matching row, or null when none match.
    /// </summary>
    public class ComboItemRepositorio : BaseRepositorio<COMBOITEM>, IComboItemRepositorio
    {
        public ComboItemRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for COMBOITEMOPCAO; DeleteAll removes every row matching the predicate in one
    /// save.
    /// </summary>
    public class ComboItemOpcaoRepositorio : BaseRepositorio<COMBOITEMOPCAO>, IComboItemOpcaoRepositorio
    {
        public ComboItemOpcaoRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for WIZARD; Refresh reloads the tracked entity in place and returns it.
    /// </summary>
    public class WizardRepositorio : BaseRepositorio<WIZARD>, IWizardRepositorio
    {
        public WizardRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for WIZARDPERGUNTAS; SearchAll filters in the query, so the predicate must
    /// translate to SQL.
    /// </summary>
    public class WizardPerguntasRepositorio : BaseRepositorio<WIZARDPERGUNTAS>, IWizardPerguntasRepositorio
    {
        public WizardPerguntasRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for WIZARDOPCOES; Select converts the int id to the key's type before calling
    /// Find.
    /// </summary>
    public class WizardOpcoesRepositorio : BaseRepositorio<WIZARDOPCOES>, IWizardOpcoesRepositorio
    {
        public WizardOpcoesRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for PRODUTODETALHEWIZARD; AddOrUpdate picks insert or update by the primary key.
    /// </summary>
    public class ProdutoDetalheWizardRepositorio : BaseRepositorio<PRODUTODETALHEWIZARD>, IProdutoDetalheWizardRepositorio
    {
        public ProdutoDetalheWizardRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for PEDIDOS; Delete loads the row first and saves asynchronously.
    /// </summary>
    public class PedidosRepositorio : BaseRepositorio<PEDIDOS>, IPedidosRepositorio
    {
        public PedidosRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Repository for UNIDADECOMERCIALIZACAO; Dispose is empty, so the context outlives it.
    /// </summary>
    public class UnidadeComercializacaoRepositorio : BaseRepositorio<UNIDADECOMERCIALIZACAO>, IUnidadeComercializacaoRepositorio
    {
        public UnidadeComercializacaoRepositorio(ConsumerContext context) : base(context) { }
    }

    /// <summary>
    /// Cria os repositórios do DeliveryHub sobre um ConsumerContext do banco Firebird do Consumer,
    /// compartilhado por todos os repositórios criados pela mesma fábrica.
    /// </summary>
    public class DHRepositoryFactory : IDHRepositoryFactory
    {
        /// <summary>
        /// Null until first use or Initialize; every repository this factory creates in between
        /// shares it.
        /// </summary>
        private ConsumerContext _contexto;

        public DHRepositoryFactory(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Read only when a context is created, so a change takes effect on the next Initialize, or
        /// on first use if no context exists yet.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// The first access builds the context, so creating a factory opens nothing until a
        /// repository is requested.
        /// </summary>
        private ConsumerContext Contexto => _contexto ?? (_contexto = new ConsumerContext(ConnectionString));

        public void Initialize()
        {
            // The old context is disposed, so entities it tracked and repositories built on it can
            // no longer save.
            _contexto?.Dispose();
            _contexto = new ConsumerContext(ConnectionString);
        }

        /// <summary>
        /// Each Create method returns a new repository, so two calls give separate objects that
        /// share one context and its tracked changes.
        /// </summary>
        public IDeliveryHubConfigRepositorio CreateDeliveryHubConfigRepositorio() => new DeliveryHubConfigRepositorio(Contexto);
        public IDeliveryHubProviderRepositorio CreateDeliveryHubProviderRepositorio() => new DeliveryHubProviderRepositorio(Contexto);
        public IOrderIntegrationCancellationRepositorio CreateOrderIntegrationCancellationRepositorio() => new OrderIntegrationCancellationRepositorio(Contexto);
        public IOrderIntegrationEventsRepositorio CreateOrderIntegrationEventsRepositorio() => new OrderIntegrationEventsRepositorio(Contexto);
        public IOrderIntegrationFaultItemRepositorio CreateOrderIntegrationFaultItemRepositorio() => new OrderIntegrationFaultItemRepositorio(Contexto);
        public IOrderIntegrationJsonRepositorio CreateOrderIntegrationJsonRepositorio() => new OrderIntegrationJsonRepositorio(Contexto);
        public IOrderIntegrationLocalLinkRepositorio CreateOrderIntegrationLocalLinkRepositorio() => new OrderIntegrationLocalLinkRepositorio(Contexto);
        public IOrderIntegrationRepositorio CreateOrderIntegrationRepositorio() => new OrderIntegrationRepositorio(Contexto);
        public IClienteIntegracaoRepositorio CreateClienteIntegracaoRepositorio() => new ClienteIntegracaoRepositorio(Contexto);
        public IContatoRepositorio CreateContatoRepositorio() => new ContatoRepositorio(Contexto);
        public IFormaPagamentoRepositorio CreateFormaPagamentoRepositorio() => new FormaPagamentoRepositorio(Contexto);
        public IFormaPagamentoPrazoRepositorio CreateFormaPagamentoPrazoRepositorio() => new FormaPagamentoPrazoRepositorio(Contexto);
        public IOperadoraCartaoRepositorio CreateOperadoraCartaoRepositorio() => new OperadoraCartaoRepositorio(Contexto);
        public IEnderecoRepositorio CreateEnderecoRepositorio() => new EnderecoRepositorio(Contexto);
        public IProdutoRepositorio CreateProdutoRepositorio() => new ProdutoRepositorio(Contexto);
        public IProdutoDetalheRepositorio CreateProdutoDetalheRepositorio() => new ProdutoDetalheRepositorio(Contexto);
        public IProdutoPersonalizadoRepositorio CreateProdutoPersonalizadoRepositorio() => new ProdutoPersonalizadoRepositorio(Contexto);
        public IProdutoTamanhoRepositorio CreateProdutoTamanhoRepositorio() => new ProdutoTamanhoRepositorio(Contexto);
        public IProdutoDetalheComplementoRepositorio CreateProdutoDetalheComplementoRepositorio() => new ProdutoDetalheComplementoRepositorio(Contexto);
        public IEtiquetasRepositorio CreateEtiquetasRepositorio() => new EtiquetasRepositorio(Contexto);
        public IComboItemRepositorio CreateComboItemRepositorio() => new ComboItemRepositorio(Contexto);
        public IComboItemOpcaoRepositorio CreateComboItemOpcaoRepositorio() => new ComboItemOpcaoRepositorio(Contexto);
        public IWizardRepositorio CreateWizardRepositorio() => new WizardRepositorio(Contexto);
        public IWizardPerguntasRepositorio CreateWizardPerguntasRepositorio() => new WizardPerguntasRepositorio(Contexto);
        public IWizardOpcoesRepositorio CreateWizardOpcoesRepositorio() => new WizardOpcoesRepositorio(Contexto);
        public IProdutoDetalheWizardRepositorio CreateProdutoDetalheWizardRepositorio() => new ProdutoDetalheWizardRepositorio(Contexto);
        public IOrderShippingRepositorio CreateOrderShippingRepositorio() => new OrderShippingRepositorio(Contexto);
        public IDeliveryRepositorio CreateDeliveryRepositorio() => new DeliveryRepositorio(Contexto);
        public IConfigRepositorio CreateConfigRepositorio() => new ConfigRepositorio(Contexto);
        public IPedidosRepositorio CreatePedidosRepositorio() => new PedidosRepositorio(Contexto);
        public IPedidoItemRepositorio CreatePedidoItemRepositorio() => new PedidoItemRepositorio(Contexto);
        public IPagamentoRepositorio CreatePagamentoRepositorio() => new PagamentoRepositorio(Contexto);
        public IUnidadeComercializacaoRepositorio CreateUnidadeComercializacaoRepositorio() => new UnidadeComercializacaoRepositorio(Contexto);
    }
}
