/*
 * Product kinds, each labelled in Portuguese by a Description attribute. Values 1 to 6 are the
 * main kinds. Most of the later members are aliases that share one of those values and repeat its
 * label.
 */
namespace CALVONO.Common
{
    public enum ProdutoTipos
    {
        /// <summary>
        /// Numbering starts at 1, so default(ProdutoTipos) matches no member.
        /// </summary>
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
        [System.ComponentModel.Description("Produto")]
        Normal = ProdutoComum,
        /// <summary>
        /// Normal, Produtos and Simples all equal ProdutoComum (1).
        /// </summary>
        [System.ComponentModel.Description("Produto")]
        Produtos = ProdutoComum,
        [System.ComponentModel.Description("Produto")]
        Simples = ProdutoComum,
        [System.ComponentModel.Description("Insumo")]
        Insumos = Insumo,
        [System.ComponentModel.Description("Complemento")]
        Complementos = Complemento,
        // O complemento com ficha técnica (o PedidoService antigo chama-o PRODUTOTIPO.ADICIONAL).
        [System.ComponentModel.Description("Complemento")]
        FichaTecnica = Complemento,
        // A pizza é o produto por tamanho (5); as suas partes são os sabores.
        [System.ComponentModel.Description("Produto por Tamanho")]
        Conjunto = ProdutoTamanho,
        /// <summary>
        /// Like Conjunto, this alias and the next four all equal 5. A switch allows only one case
        /// label per value, so case Pizza and case ProdutoTamanho in the same switch do not
        /// compile.
        /// </summary>
        [System.ComponentModel.Description("Produto por Tamanho")]
        FracionadoPorPartes = ProdutoTamanho,
        [System.ComponentModel.Description("Produto por Tamanho")]
        Personalizado = ProdutoTamanho,
        [System.ComponentModel.Description("Produto por Tamanho")]
        Pizza = ProdutoTamanho,
        [System.ComponentModel.Description("Produto por Tamanho")]
        Pizzas = ProdutoTamanho,
        [System.ComponentModel.Description("Produto por Tamanho")]
        ProdutoGrade = ProdutoTamanho,
        /// <summary>
        /// Inteligente is an alias of Servico (6), not a separate kind.
        /// </summary>
        [System.ComponentModel.Description("Serviço")]
        Inteligente = Servico,

        // Sem código conhecido no programa (README, "Enum members without a known code").
        ComPrecificacaoPadraoFichaTecnica = 7,
        /// <summary>
        /// These later members, starting with ComPrecificacaoPadraoFichaTecnica at 7, have no
        /// Description. Their values skip numbers (7, 9, 12, 15, 16, 19, 22), so code that reads
        /// the Description attribute finds none for them.
        /// </summary>
        Extras = 9,
        Generico = 12,
        OpcaoProdutoKit = 15,
        OpcaoProdutoSimples = 16,
        ProdutoComposto = 19,
        Gratis = 22
    }
}
