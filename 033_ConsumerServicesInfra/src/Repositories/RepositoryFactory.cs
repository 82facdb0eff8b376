/*
 * Builds repository instances that all share the ConsumerContext held in Context, so work done
 * through them runs against one context. Each Criar method constructs a new repository on every
 * call, using whatever Context holds at that moment.
 */
using Consumer.ServiceAbstractions;
using Consumer.ServiceAbstractions.Repositories;
using CALVONO.Consumer.Data.Context;

namespace Consumer.Services.Infra.Repositories
{
    public class RepositoryFactory : IRepositoryFactory
    {
        /// <summary>
        /// Shared context handed to every repository created here. It is null until set by the
        /// second constructor or by assignment.
        /// </summary>
        public ConsumerContext Context { get; set; }

        /// <summary>
        /// Leaves Context null, so a Criar method called before Context is assigned passes null to
        /// the new repository.
        /// </summary>
        public RepositoryFactory()
        {
        }

        public RepositoryFactory(ConsumerContext context)
        {
            Context = context;
        }

        public IDbRepository CriarDbRepository()
        {
            return new DbRepository(Context);
        }

        public IEstoqueMovimentacaoRepository CriarEstoqueMovimentacaoRepository()
        {
            return new EstoqueMovimentacaoRepository(Context);
        }

        public IPagamentoRepository CriarPagamentoRepository()
        {
            return new PagamentoRepository(Context);
        }

        public IPedidoRepository CriarPedidoRepository()
        {
            return new PedidoRepository(Context);
        }

        public IPedidoGrupoEntregaRepository CriarPedidoGrupoEntregaRepository()
        {
            return new PedidoGrupoEntregaRepository(Context);
        }

        public IPedidoItemRepository CriarPedidoItemRepository()
        {
            return new PedidoItemRepository(Context);
        }

        public IProdutoRepository CriarProdutoRepository()
        {
            return new ProdutoRepository(Context);
        }

        public IProdutoDetalheRepository CriarProdutoDetalheRepository()
        {
            return new ProdutoDetalheRepository(Context);
        }
    }
}
