/*
 * Says whether a code names a product (0) or a product detail (1).
 */
namespace Consumer.ServiceAbstractions.Services.Produtos
{
    public enum OpcoesCodigoProduto
    {
        Produto, Detalhe
    }
}
