/*
 * Converts between the CONTATOS entity and ContatoDto in both directions. The generic MapObject
 * builds a new DTO, and CopyPropertiesTo fills an existing entity.
 */
using Consumer.ServiceAbstractions.Services.Credenciais.ContatoModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Credenciais
{
    public static class MapperContato
    {
        public static ContatoDto Map(this CONTATOS source)
        {
            return source.MapObject<ContatoDto>();
        }

        public static void Map(this ContatoDto source, CONTATOS dest)
        {
            source.CopyPropertiesTo(dest);
        }
    }
}
