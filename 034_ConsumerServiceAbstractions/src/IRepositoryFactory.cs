/*
 * Hands out the repositories used for database, stock movement, payment, order, order item,
 * product and product detail access. Each Criar method returns its repository through the
 * interface alone, so callers never depend on the concrete class.
 */
using Consumer.ServiceAbstractions.Repositories;

namespace Consumer.ServiceAbstractions
{
    public interface IRepositoryFactory
    {
        IDbRepository CriarDbRepository();

        IEstoqueMovimentacaoRepository CriarEstoqueMovimentacaoRepository();

        IPagamentoRepository CriarPagamentoRepository();

        IPedidoRepository CriarPedidoRepository();

        IPedidoItemRepository CriarPedidoItemRepository();

        IProdutoRepository CriarProdutoRepository();

        IProdutoDetalheRepository CriarProdutoDetalheRepository();
    }
}
