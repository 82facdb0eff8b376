/*
 * Builds the fiscal consolidation info from an NFE entity with the generic mapper, then sets the
 * emission timestamp.
 */
using Consumer.ServiceAbstractions.Services.Fiscal.NFeNFCeModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Geral.Mappers
{
    public static class MapperNFe
    {
        public static NFInfoConsolidacao MapInfoConsolidacao(this NFE source)
        {
            var dest = source.MapObject<NFInfoConsolidacao>();
            // The emission time is copied by hand from DATAHORAEMISSAO after the generic mapping.
            dest.EmitidaEm = source.DATAHORAEMISSAO;
            return dest;
        }
    }
}
