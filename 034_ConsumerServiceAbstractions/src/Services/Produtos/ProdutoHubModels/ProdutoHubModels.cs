using System.Collections.Generic;
using Consumer.ServiceAbstractions.Services.All;
using Consumer.ServiceAbstractions.Services.Produtos.EstoqueModels;
using Consumer.ServiceAbstractions.Services.Fiscal.ConfigIcmsModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoHubModels
{
    /// <summary>
    /// Composição dos detalhes do produto passado como parâmetro no INSERT ou UPDATE na controller
    /// </summary>
    public class ComposicaoDetalhe
    {
        /// <summary>
        /// The lists below are not initialized, so any of them may be null.
        /// </summary>
        public ProdutoDetalheDto Detalhe { get; set; }
        public List<ProdutoFichaDto> ProdutosFicha { get; set; }
        public List<int> ProdutosFichaExclusao { get; set; }
        public List<int> ProdutosVincular { get; set; }
        public List<ProdutoDetalheSelectViewModel> ComplementosVincular { get; set; }
        public LancamentoEstoqueEntradaParam EntradaEstoque { get; set; }
        public List<ComposicaoComboDto> Combos { get; set; }
    }

    public class PesquisaProdutoHubParam
    {
        /// <summary>
        /// Codes are nullable ints, so the sequence itself can hold null entries.
        /// </summary>
        public IEnumerable<int?> Codigos { get; set; }
        public ProdutoTipos? ProdutoTipo { get; set; }
    }

    public class SalvarProdutoResp
    {
        /// <summary>
        /// Código do produto salvo
        /// </summary>
        public int CodigoProduto { get; set; }

        /// <summary>
        /// Código do detalhe de produto salvo
        /// </summary>
        public int CodigoProdutoDetalhe { get; set; }

        /// <summary>
        /// Quantidade de itens atualizados (incilui Pedido, PedidoItem e estrutura sem a combinação)
        /// Obs: Os programas Mobile que não tem essa estrutura, será 0 como padrão
        /// </summary>
        public int QtdItensAtualizados { get; set; }
    }

    public class ProdutoSalvarParam : BaseParam
    {
        public ProdutoDto Produto { get; set; }
        public ConfigIcmsDto ConfigIcms { get; set; }
        /// <summary>
        /// Starts as an empty list, so iterating it never hits a null.
        /// </summary>
        public List<ComposicaoDetalhe> Composicoes { get; set; } = new List<ComposicaoDetalhe>();
    }
}
