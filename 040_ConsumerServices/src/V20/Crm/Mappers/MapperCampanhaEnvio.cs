/*
 * Copies the four columns of a CRMCAMPANHAENVIO record (its code, campaign, customer and sent
 * time) into a CampanhaEnvioDto, and back onto an existing entity. No related entities are read,
 * so only the row itself is needed.
 */
using Consumer.ServiceAbstractions.Services.Crm.Campanhas;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Crm.Mappers
{
    public static class MapperCampanhaEnvio
    {
        public static CampanhaEnvioDto MapDto(this CRMCAMPANHAENVIO source)
        {
            return new CampanhaEnvioDto()
            {
                Codigo = source.CODIGO,
                CodigoCampanha = source.CODIGOCRMCAMPANHA,
                CodigoCliente = source.CODIGOCLIENTE,
                EnviadoEm = source.ENVIADOEM,
            };
        }

        public static void Map(this CampanhaEnvioDto source, CRMCAMPANHAENVIO dest)
        {
            dest.CODIGO = source.Codigo;
            dest.CODIGOCRMCAMPANHA = source.CodigoCampanha;
            dest.CODIGOCLIENTE = source.CodigoCliente;
            dest.ENVIADOEM = source.EnviadoEm;
        }
    }
}
