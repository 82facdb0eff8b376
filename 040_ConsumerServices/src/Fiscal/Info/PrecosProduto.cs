/*
 * Selects which product price applies: cost (0) or sale (1).
 */
namespace Consumer.Services.Fiscal.Info
{
    public enum PrecosProduto
    {
        Custo = 0,
        Venda = 1
    }
}
