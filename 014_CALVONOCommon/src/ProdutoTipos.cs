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
        Servico = 6,

        // Nomes que os callers usam.
        ComPrecificacaoPadraoFichaTecnica = 7,
        Conjunto = 8,
        Extras = 9,
        FracionadoPorPartes = 11,
        Generico = 12,
        Inteligente = 13,
        Normal = 14,
        OpcaoProdutoKit = 15,
        OpcaoProdutoSimples = 16,
        Personalizado = 17,
        Pizza = 18,
        ProdutoComposto = 19,
        ProdutoGrade = 20,
        Gratis = 22,
        Simples = 21,
        Complementos = Complemento,
        // O complemento com ficha técnica (o PedidoService antigo chama-o PRODUTOTIPO.ADICIONAL).
        FichaTecnica = Complemento,
        Insumos = Insumo,
        Pizzas = Pizza,
        Produtos = ProdutoComum
    }
}
