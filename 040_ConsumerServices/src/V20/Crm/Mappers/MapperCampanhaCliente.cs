/*
 * Maps the CRMCAMPANHACLIENTE link between a campaign and a customer to a model or a DTO, and
 * copies a DTO back onto an entity. Only the model reaches into the related CLIENTE for its name
 * and mobile phone, so that relation must be loaded there. The DTO and the reverse copy move only
 * codes and the sent and deleted timestamps.
 */
using Consumer.ServiceAbstractions.Services.Crm.Campanhas;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Crm.Mappers
{
    public static class MapperCampanhaCliente
    {
        /// <summary>
        /// CLIENTE is read without a null check.
        /// </summary>
        public static CampanhaClienteModel Map(this CRMCAMPANHACLIENTE source)
        {
            return new CampanhaClienteModel()
            {
                Codigo = source.CODIGO,
                CodigoCampanha = source.CODIGOCRMCAMPANHA,
                CodigoCliente = source.CODIGOCLIENTE,
                EnviadoEm = source.ENVIADOEM,
                ExcluidoEm = source.EXCLUIDOEM,
                NomeCliente = source.CLIENTE.NOME,
                FoneCliente = source.CLIENTE.FONECELULAR,
            };
        }

        public static CampanhaClienteDto MapDto(this CRMCAMPANHACLIENTE source)
        {
            return new CampanhaClienteDto()
            {
                Codigo = source.CODIGO,
                CodigoCampanha = source.CODIGOCRMCAMPANHA,
                CodigoCliente = source.CODIGOCLIENTE,
                EnviadoEm = source.ENVIADOEM,
                ExcluidoEm = source.EXCLUIDOEM
            };
        }

        /// <summary>
        /// Overwrites dest's own code and both foreign keys with the DTO's values, not just the
        /// timestamps.
        /// </summary>
        public static void Map(this CampanhaClienteDto source, CRMCAMPANHACLIENTE dest)
        {
            dest.CODIGO = source.Codigo;
            dest.CODIGOCRMCAMPANHA = source.CodigoCampanha;
            dest.CODIGOCLIENTE = source.CodigoCliente;
            dest.ENVIADOEM = source.EnviadoEm;
            dest.EXCLUIDOEM = source.ExcluidoEm;
        }
    }
}
