/*
 * Direction of a stock operation: Entrada is 0 and Saida is 1.
 */
namespace Consumer.ServiceAbstractions.Services.Produtos
{
    public enum TiposOperacaoEstoque
    {
        Entrada = 0, Saida
    }
}
