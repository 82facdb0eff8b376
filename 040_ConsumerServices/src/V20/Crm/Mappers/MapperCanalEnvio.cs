/*
 * Maps the CANALENVIO entity to CanalEnvioModel and CanalEnvioDto through the generic MapObject.
 * It also builds a code/name KeyValuePair whose short key matches the entity's CODIGO type. The
 * entity type is written fully qualified in each signature.
 */
using Consumer.ServiceAbstractions.Services.Crm.CanalEnvio;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;

namespace Consumer.Services.V20.Crm.Mappers
{
    public static class MapperCanalEnvio
    {
        public static CanalEnvioModel Map(this CALVONO.Consumer.Data.Entities.CANALENVIO source)
        {
            return source.MapObject<CanalEnvioModel>();
        }

        public static KeyValuePair<short, string> MapKV(this CALVONO.Consumer.Data.Entities.CANALENVIO source)
        {
            return new KeyValuePair<short, string>(source.CODIGO, source.NOME);
        }

        public static CanalEnvioDto MapDto(this CALVONO.Consumer.Data.Entities.CANALENVIO source)
        {
            return source.MapObject<CanalEnvioDto>();
        }
    }
}
