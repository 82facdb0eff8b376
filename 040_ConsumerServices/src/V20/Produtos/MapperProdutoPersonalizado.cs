/*
 * Builds a ProdutoPersonalizadoInfo from a PRODUTOPERSONALIZADO entity with MapObject, as a Map
 * extension method.
 */
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoPersonalizadoModels;

namespace Consumer.Services.V20.Produtos
{
    public static class MapperProdutoPersonalizado
    {
        public static ProdutoPersonalizadoInfo Map(this PRODUTOPERSONALIZADO source)
        {
            return source.MapObject<ProdutoPersonalizadoInfo>();
        }
    }
}
