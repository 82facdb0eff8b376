/*
 * Maps a sales-unit entity to its DTO using MapObject alone.
 */
using Consumer.ServiceAbstractions.Services.Produtos.UnidadeComercializacao;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Produtos
{
    public static class MapperUnidadeComercializacao
    {
        public static UnidadeComercializacaoDto Map(this UNIDADECOMERCIALIZACAO source)
        {
            var dest = source.MapObject<UnidadeComercializacaoDto>();

            return dest;
        }
    }
}
