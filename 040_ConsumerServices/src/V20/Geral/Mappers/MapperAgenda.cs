/*
 * Converts schedule entities to the model and DTO and copies a DTO back onto an entity. It assigns
 * each field by hand and adds a code-to-name pair for key/value use.
 */
using Consumer.ServiceAbstractions.Services.Geral.AgendaModels;
using System.Collections.Generic;
using CALVONO.Common.Extensions;
using CALVONO.Consumer.Data.Entities;

namespace Consumer.Services.V20.Geral.Mappers
{
    public static class MapperAgenda
    {
        /// <summary>
        /// Cria uma instância de AgendaModel com os dados desta instância de AGENDA.
        /// </summary>
        /// <param name="source">Origem</param>
        /// <returns></returns>
        public static AgendaModel Map(this AGENDA source)
        {
            return new AgendaModel
            {
                Codigo = source.CODIGO,
                Nome = source.NOME,
                InseridoEm = source.INSERIDOEM,
                AlteradoEm = source.ALTERADOEM,
                ExcluidoEm = source.EXCLUIDOEM,
            };
        }

        /// <summary>
        /// The key is CODIGO, which fits in a short, and the value is NOME. Two entities with the
        /// same code give equal keys.
        /// </summary>
        public static KeyValuePair<short, string> MapKV(this AGENDA source)
        {
            return new KeyValuePair<short, string>(source.CODIGO, source.NOME);
        }

        /// <summary>
        /// Copies the same five fields as Map, but into the DTO type.
        /// </summary>
        public static AgendaDto MapDto(this AGENDA source)
        {
            return new AgendaDto
            {
                Codigo = source.CODIGO,
                Nome = source.NOME,
                InseridoEm = source.INSERIDOEM,
                AlteradoEm = source.ALTERADOEM,
                ExcluidoEm = source.EXCLUIDOEM
            };
        }

        /// <summary>
        /// Popula um registro d Agenda com as informações deste Model.
        /// </summary>
        /// <param name="source">Origem</param>
        /// <param name="dest">Destino</param>
        public static void Map(this AgendaDto source, AGENDA dest)
        {
            // The key is copied too, so writing onto an existing entity replaces its CODIGO. A DTO
            // left with the default Codigo of 0 sets CODIGO to 0.
            dest.CODIGO = source.Codigo;
            dest.NOME = source.Nome;
            dest.INSERIDOEM = source.InseridoEm;
            dest.ALTERADOEM = source.AlteradoEm;
            dest.EXCLUIDOEM = source.ExcluidoEm;
        }
    }
}
