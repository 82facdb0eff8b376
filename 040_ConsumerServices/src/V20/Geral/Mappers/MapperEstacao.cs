/*
 * Converts station entities through the generic property mapper, and also builds code-to-name
 * key/value pairs.
 */
using Consumer.ServiceAbstractions.Services.Geral.EstacaoModels;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;
using System.Collections.Generic;

namespace Consumer.Services.V20.Geral.Mappers
{
    public static class MapperEstacao
    {
        public static EstacaoModel Map(this ESTACAO source)
        {
            return source.MapObject<EstacaoModel>();
        }

        /// <summary>
        /// The pair holds CODIGO as the key and NOME as the value.
        /// </summary>
        public static KeyValuePair<short, string> MapKV(this ESTACAO source)
        {
            return new KeyValuePair<short, string>(source.CODIGO, source.NOME);
        }
    }
}
