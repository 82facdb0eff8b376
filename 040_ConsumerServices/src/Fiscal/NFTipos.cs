/*
 * Short-backed note types valued 0 to 3; Pedido is an alias sharing Venda's value 1.
 */
namespace Consumer.Services.Fiscal
{
    public enum NFTipos : short
    {
        Terceiros = 0,
        Venda = 1,
        ReclassificacaoSaida = 2,
        ReclassificacaoEntrada = 3,
        Pedido = Venda
    }
}
