/*
 * Data shapes for looking up products by barcode and for selecting combos.
 * PesquisaProdutoCodBarrasParam pairs a CodigoBarrasInfo with a sales platform, which defaults to
 * Balconista. Combo data comes in two forms. ComboItemEstrutura nests a ComboItemModel with its
 * list of ComboItemOpcaoModel options, while ComboItemInfo flattens one item and one option into a
 * single row. Both option types implement IComboItemOpcao, so code that takes that interface
 * accepts either form.
 */
using System.Collections.Generic;
using CALVONO.Common;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels
{
    public class CodigoBarrasInfo
    {
        /// <summary>
        /// The product code is a string here, while most other codes in these models are ints.
        /// </summary>
        public string CodigoProduto { get; set; }
        public decimal? TotalPagarKg { get; set; }
        public string CodigoEAN { get; set; }
    }

    public class ComboItemEstrutura
    {
        public ComboItemModel ComboItem { get; set; }
        public List<ComboItemOpcaoModel> ComboItemOpcoes { get; set; }
    }

    public class ComboItemModel
    {
        public int CodigoComboItem { get; set; }
        public string NomeComboItem { get; set; }
        public bool Obrigatorio { get; set; }
        public string RotuloComboItem { get; set; }
    }

    public class ComboItemOpcaoModel : IComboItemOpcao
    {
        public bool Selecionado { get; set; }
        public int CodigoComboItemOpcao { get; set; }

        public int CodigoProdutoDetalhe { get; set; }
        public string NomeProdutoDetalhe { get; set; }

        public int CodigoCategoria { get; set; }
        public decimal Quantidade { get; set; }
        public decimal PrecoNoCombo { get; set; }
    }

    public class PesquisaObservacaoParam
    {
        public int[] CodigosSelecionados { get; set; }
    }

	public class PesquisaProdutoCodBarrasParam
	{
		/// <summary>
		/// Informações do código de barras usado na pesquisa
		/// </summary>
		public CodigoBarrasInfo Info { get; set; }

		public PlataformaVendaProdutos Plataforma { get; set; } = PlataformaVendaProdutos.Balconista;
	}

	public class SelecaoProdutosCombo
    {
        public int CodigoProdutoDetalhe { get; set; }
        public string Nome { get; set; }
        public string NomeExtendido { get; set; }
        public string Categoria { get; set; }
        public decimal PrecoVendaOriginal { get; set; }
        public bool Selecionado { get; set; }
    }

    /// <summary>
    /// Holds the fields of ComboItemModel and of ComboItemOpcaoModel in one object. A combo item
    /// with several options therefore repeats its name, label and required flag in each row.
    /// </summary>
    public class ComboItemInfo : IComboItemOpcao
    {
        public int CodigoComboItem { get; set; }
        public int CodigoComboItemOpcao { get; set; }
        public string NomeComboItem { get; set; }
        public bool Obrigatorio { get; set; }
        public int CodigoProdutoDetalhe { get; set; }
        public string NomeProdutoDetalhe { get; set; }
        public bool Selecionado { get; set; }
        public int CodigoCategoria { get; set; }
        public decimal Quantidade { get; set; }
        public decimal PrecoNoCombo { get; set; }
        public string RotuloComboItem { get; set; }
    }
}
