/*
 * Extension methods that turn data entities into display items and sale view models. Each method
 * first runs the generic MapObject copy, then assigns specific fields explicitly. The explicit
 * assignments override whatever the copy produced for those properties. The product-detail
 * mappings read the PRODUTOS navigation, and for personalizable products also PRODUTOTAMANHO, so
 * those related entities must be loaded before mapping.
 */
using CALVONO.Common;
using CALVONO.Common.Extensions;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Produtos
{
	public static class MapperInfo
	{
            public static ItemExibicaoInt32 MapExibicao(this ETIQUETAS source)
            {
                var result = source.MapObject<ItemExibicaoInt32>();
                result.Chave = source.CODIGO;
                result.Descricao = source.DESCRICAO;
                return result;
            }
            public static ItemExibicaoInt32 MapExibicao(this OBSERVACOES source)
            {
                var result = source.MapObject<ItemExibicaoInt32>();
                result.Chave = source.CODIGO;
                result.Descricao = source.DESCRICAO;
                return result;
            }
            public static ItemExibicaoInt32 MapExibicao(this PRODUTODETALHE source)
            {
                var result = source.MapObject<ItemExibicaoInt32>();
                result.Chave = source.CODIGO;
                // The label is the parent product's extended name, not a name stored on the detail
                // row.
                result.Descricao = source.PRODUTOS.NomeExtendido;

                return result;
            }

            public static ProdutoDetalheVendaViewModel MapDetalheVenda(this PRODUTODETALHE source)
            {
                var result = source.MapObject<ProdutoDetalheVendaViewModel>();
                result.CodigoProduto = source.CODIGOPRODUTO;
                result.NomeExtendido = source.NomeExtendido;
                result.NomeExtendidoTamanho = source.NomeExtendidoTamanho;
                result.Nome = source.PRODUTOS.NOME;
                // The size-related fields are filled only for personalizable products. Other
                // products get null for the acronym and size, and 0 for the maximum number of
                // parts.
                result.Sigla = source.PRODUTOS.PERSONALIZAVEL ? source.PRODUTOTAMANHO.SIGLA : null;
                result.Tamanho = source.PRODUTOS.PERSONALIZAVEL ? source.PRODUTOTAMANHO.DESCRICAO : null;
                result.CodigoCategoria = source.PRODUTOS.CODIGOETIQUETA;
                result.QuantidadeMaximaPartes = source.PRODUTOS.PERSONALIZAVEL ? source.PRODUTOTAMANHO.QTDMAXIMAPARTES : 0;
                // The numeric product type code is cast directly to the ProdutoTipos enum.
                result.Tipo = (ProdutoTipos) source.PRODUTOS.CODIGOPRODUTOTIPO;
                // PRODUTOTAMANHO is accessed with a null check here, so a detail without a size
                // yields a null personalized-product code.
                result.CodigoProdutoPersonalizado = source.PRODUTOTAMANHO?.CODIGOPRODUTOPERSONALIZADO;
                result.NomeProdutoPersonalizado = source.TipoProdutoPersonalizado;
                result.CodigoTamanho = source.CODIGOPRODUTOTAMANHO;
                result.PorKgOuLt = source.PRODUTOS.PorKgOuLt;
                // This overwrites the CodigoProduto assigned earlier, so the code taken from the
                // PRODUTOS navigation is the value returned.
                result.CodigoProduto = source.PRODUTOS.CODIGO;
                result.CodigoPersonalizado = source.PRODUTOS.CODIGOPERSONALIZADO;
                result.Descricao = source.PRODUTOS?.DESCRICAO;
                result.Totem = source.TOTEM;
                return result;
            }

            public static TaxaEntregaModel MapExibicao(this TAXAENTREGA source)
            {
                // The delivery fee relies entirely on the generic copy, with no explicit field
                // assignments.
                return source.MapObject<TaxaEntregaModel>();
            }
        }
}
