/*
 * Converts PRODUTOTAMANHO entities to TamanhoInfoViewModel with MapObject, and copies a model's
 * properties back onto an existing entity.
 */
using Consumer.ServiceAbstractions.Services.Produtos.ProdutoInfoModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Produtos
{
    public static class MapperProdutoTamanho
    {
        public static TamanhoInfoViewModel Map(this PRODUTOTAMANHO source)
        {
            return source.MapObject<TamanhoInfoViewModel>();
        }

        public static void Map(this TamanhoInfoViewModel source, PRODUTOTAMANHO dest)
        {
            source.CopyPropertiesTo(dest);
        }
    }
}
