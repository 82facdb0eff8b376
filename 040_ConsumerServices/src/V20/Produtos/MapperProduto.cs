using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using Consumer.Utils.Extensions;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Produtos
{
	public static class MapperProduto
	{		
		/// <summary>
		/// Converte Entidade de Produto em um objeto do tipo ProdutoDto, para ser utilizado na pesquisa de venda
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public static ProdutoVendaDto Map(this PRODUTOS source)
		{
			var result = source.MapObject<ProdutoVendaDto>();
			result.Categoria = source.ETIQUETAS.DESCRICAO;
			// CODIGOPRODUTOTIPO.Value throws when the product has no type, and ETIQUETAS must be
			// loaded for Categoria.
			result.Tipo = (CALVONO.Common.ProdutoTipos) source.CODIGOPRODUTOTIPO.Value;

			return result;
		}

		/// <summary>
		/// Converte uma entidade PRODUTO em Produto View Model para a view de venda
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public static ProdutoVendaViewModel MapToProdutoVendaViewModel(this PRODUTOS source, bool permiteEstoqueNegativo = true)
		{
			var result = source.MapObject<ProdutoVendaViewModel>();
			result.Nome = source.NomeExtendido;
			result.NomeExtendido = source.NomeExtendido;
			result.CodigoCategoria = source.CODIGOETIQUETA;
			result.Categoria = source.ETIQUETAS.DESCRICAO;
			result.PrecoVendaTexto = source.PrecoVendaTexto;
			result.Tipo = (CALVONO.Common.ProdutoTipos)source.CODIGOPRODUTOTIPO.Value;
			result.PorKgOuLt = source.PorKgOuLt;
			result.PrecoVenda = source.PrecoVenda;
			result.CodigoBarra = source.CodigoBarra;
			
			// Stock is copied only when it is zero or negative; positive stock leaves QtdEstoque
			// unset on the view model.
			if (source.QtdEstoque != null)
			{
				if (source.QtdEstoque.Value <= 0)
				{
					if (!permiteEstoqueNegativo)
					{
						// The "(Sem Estoque)" suffix is added only when negative stock is not
						// allowed; by default the name is left unchanged.
						result.Nome += " (Sem Estoque)";
					}

				   result.QtdEstoque = source.QtdEstoque;
				}
			}

			return result;
		}

	}
}
