/*
 * Product type codes 1 to 7 for the column named in the summary; Principal is an alias of Produto
 * (1).
 */
namespace DeliveryIntegration.Domain.EnumsConsumer
{
    /// <summary>
    /// Tabela FIREBIRD.PRODUTO campo TIPO
    /// </summary>
    public enum ProdutoTipoConsumer : int
    {
        Produto = 1,
        Insumo = 2,
        Complemento = 3,
        Combo = 4,
        ProdutoPorTamanho = 5,
        Servico = 6,
        Adicional = 7,
        Principal = Produto,
    }
}
