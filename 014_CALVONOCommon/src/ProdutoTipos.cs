namespace CALVONO.Common
{
    /// <summary>
    /// Numbering differs from PedidoItemTipos (Combo is 4 here, 3 there), so never cast one to the
    /// other.
    /// </summary>
    public enum ProdutoTipos
    {
        [System.ComponentModel.Description("Produto")]
        ProdutoComum = 1,

        [System.ComponentModel.Description("Insumo")]
        Insumo = 2,

        [System.ComponentModel.Description("Complemento")]
        Complemento = 3,

        [System.ComponentModel.Description("Combo")]
        Combo = 4,

        [System.ComponentModel.Description("Produto por Tamanho")]
        ProdutoTamanho = 5,

        [System.ComponentModel.Description("Serviço")]
        Servico = 6
    }
}
