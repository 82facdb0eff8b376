/*
 * View models and search parameters for selling products and their sizes.
 * ProdutoDetalheVendaViewModel implements IProdutoDetalheVendaInfo, and ProdutoVendaViewModel
 * implements IProdutoVendaInfo. ProdutoTamanhoVendaViewModel is a serializable flat row that joins
 * product, detail and size data. Both search parameters set their platform to Balconista unless
 * the caller gives another.
 */
using CALVONO.Common;
using CALVONO.Consumer.Data.Entities;
using System;
using System.ComponentModel.DataAnnotations;

namespace Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels
{
    public class ProdutoDetalheVendaViewModel : IProdutoDetalheVendaInfo
    {

        public int Codigo { get; set; }
        public int CodigoProduto { get; set; }
        public string Nome { get; set; }
        public string NomeExtendido { get; set; }
        public string NomeExtendidoTamanho { get; set; }
        public decimal PrecoCusto { get; set; }
        public decimal PrecoVenda { get; set; }

        public string Sigla { get; set; }
        public string Tamanho { get; set; }

        public string Descricao { get; set; }

        public int CodigoCategoria { get; set; }

        public int QuantidadeMaximaPartes { get; set; }

        public ProdutoTipos Tipo { get; set; }

        public int? CodigoProdutoPersonalizado { get; set; }
        public int? CodigoTamanho { get; set; }

        public string NomeProdutoPersonalizado { get; set; }

        public bool PorKgOuLt { get; set; }

        public bool Checked { get; set; }

        public string CodigoPersonalizado { get; set; }

        public bool Totem { get; set; }
    }

    public class PesquisaProdutoTamanhoParam 
	{
		public PesquisaProdutoTamanhoParam()
		{ }

		/// <summary>
		/// Chains to the parameterless constructor. Only that constructor runs the property
		/// initializer that sets Balconista, and then this body replaces the value with the given
		/// platform.
		/// </summary>
		public PesquisaProdutoTamanhoParam(PlataformaVendaProdutos plataforma) : this()
		{
			this.Plataforma = plataforma;
		}

		public int? CodigoTamanho { get; set; }

		public PlataformaVendaProdutos Plataforma { get; set; } = PlataformaVendaProdutos.Balconista;
    }

    public class PesquisaProdutoParam
    {		
		/// <summary>
		/// Filtro de produto no nome
		/// Caso não seja passado, será retornado sem aplicação de filtro por nome
		/// </summary>
		public string Conteudo { get; set; }

		/// <summary>
		/// Quantidade máxima de resultados
		/// </summary>
		public int? QtdRegistros { get; set; }

		public PlataformaVendaProdutos Plataforma { get; set; } = PlataformaVendaProdutos.Balconista;
	}

    [Serializable]
    public class ProdutoTamanhoVendaViewModel
    {
		public int CodigoProduto { get; set; }
		public int CodigoProdutoDetalhe { get; set; }

		public string NomeProduto { get; set; }
		public decimal PrecoVenda { get; set; }

		public int CodigoTamanho { get; set; }
		public string DescricaoTamanho { get; set; }
		public string SiglaTamanho { get; set; }

		public int QtdMaximaPartes { get; set; }
	}

	public class ProdutoVendaViewModel : IProdutoVendaInfo
	{		
		public int Codigo { get; set; }
		public ProdutoTipos Tipo { get; set; }
		public string CodigoPersonalizado { get; set; }
		public string CodigoBarra { get; set; }
		public string Nome { get; set; }
		public string NomeExtendido { get; set; }
		public string Descricao { get; set; }
		public string PrecoVendaTexto { get; set; }
		public decimal? PrecoVenda { get; set; }
		public int CodigoCategoria { get; set; }
		public string Categoria { get; set; }
		public bool PorKgOuLt { get; set; }
		public decimal TotalPagarNoCodigoBarrasPorKg { get; set; }
		public decimal? QtdEstoque { get; set; }

		/// <summary>
		/// Indica se há estoque zerado
		/// </summary>
		public string EstoqueZerado => QtdEstoque.HasValue ? (QtdEstoque.Value > 0 ? "N" : "S") : "";
	}
}
