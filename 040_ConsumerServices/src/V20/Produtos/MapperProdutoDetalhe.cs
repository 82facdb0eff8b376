/*
 * Maps a product-detail entity into the sale DTO and view models. The richer maps read the parent
 * product and size through navigation properties and copy their fields across explicitly. All of
 * those navigations must be populated on the source entity.
 */
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Produtos
{
    public static class MapperProdutoDetalhe
    {
        public static ProdutoVendaDto Map(this PRODUTODETALHE source)
        {
            return source.MapObject<ProdutoVendaDto>();
        }
        
        public static ProdutoTamanhoVendaViewModel MapTamanhoVenda(this PRODUTODETALHE source)
        {
            var dest = source.MapObject<ProdutoTamanhoVendaViewModel>();
            dest.CodigoProduto = source.CODIGOPRODUTO;
            dest.CodigoProdutoDetalhe = source.CODIGO;
            dest.PrecoVenda = source.PRECOVENDA;
            // PRODUTOS and PRODUTOTAMANHO are dereferenced directly, so a detail without a loaded
            // product or size fails here.
            dest.NomeProduto = source.PRODUTOS.NOME;
            dest.CodigoTamanho = source.PRODUTOTAMANHO.CODIGO;
            dest.DescricaoTamanho = source.PRODUTOTAMANHO.DESCRICAO;
            dest.SiglaTamanho = source.PRODUTOTAMANHO.SIGLA;
            dest.QtdMaximaPartes = (int) source.PRODUTOTAMANHO.QTDMAXIMAPARTES;

            return dest;
        }

        public static ProdutoDetalheVendaViewModel MapToProdutoDetalheVenda(this PRODUTODETALHE source)
        {
            var dest = source.MapObject<ProdutoDetalheVendaViewModel>();
            dest.Nome = source.NomeExtendido;
            dest.CodigoCategoria = source.PRODUTOS.CODIGOETIQUETA;
            // CODIGOPRODUTOTIPO is nullable and read with .Value, so a product with no type throws
            // InvalidOperationException instead of mapping.
            dest.Tipo = (CALVONO.Common.ProdutoTipos) source.PRODUTOS.CODIGOPRODUTOTIPO.Value;
            dest.PorKgOuLt = source.PRODUTOS.PorKgOuLt;
            dest.PrecoVenda = source.PRECOVENDA;
            return dest;
        }
    }
}
