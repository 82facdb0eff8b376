/*
 * Item type codes 1 to 8, stored as int, for the column named in the summary; zero matches no
 * member.
 */
namespace DeliveryIntegration.Domain.EnumsConsumer
{
    /// <summary>
    /// Tabela Firebird.ITENSPEDIDO campo TIPO
    /// </summary>
    public enum PedidoItemTipos : int
    {
        Produto = 1,
        Complemento = 2,
        Combo = 3,
        ItemCombo = 4,
        ProdutoTamanho = 5,
        ProdutoTamanhoPersonalizado = 6,
        ProdutoFracionado = 7,
        Servico = 8,
    }
}
