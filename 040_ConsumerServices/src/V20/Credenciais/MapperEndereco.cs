/*
 * Converts address entities to EnderecoDto and back as extension methods; only the entity-to-DTO
 * direction fills placeholder text.
 */
using Consumer.ServiceAbstractions.Services.Credenciais;
using Entities = CALVONO.Consumer.Data.Entities;
using domain = Consumer.ServiceAbstractions.Services.Credenciais;
using CALVONO.Common.Extensions;

namespace Consumer.Services.V20.Credenciais
{
    public static class MapperEndereco
    {

        public static EnderecoDto Map(this Entities.ENDERECO source)
        {
            EnderecoDto result = source.MapObject<EnderecoDto>();
            // Null or empty street, district or city become "N/D", so these three fields always
            // have text; other fields keep what MapObject produced.
            if (string.IsNullOrEmpty(result.Logradouro))
                result.Logradouro = "N/D";
            if (string.IsNullOrEmpty(result.Bairro))
                result.Bairro = "N/D";
            if (string.IsNullOrEmpty(result.Cidade))
                result.Cidade = "N/D";
            return result;
        }

        public static void Map(this EnderecoDto source, Entities.ENDERECO dest)
        {
            source.CopyPropertiesTo(dest);
        }

    }
}
